public partial class Employee_EmployeCheckList
{
    protected global::System.Web.UI.WebControls.DropDownList ddlDepartment;
}
