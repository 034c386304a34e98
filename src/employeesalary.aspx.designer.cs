public partial class Employee_employeesalary
{
    protected global::System.Web.UI.WebControls.DropDownList ddlDepartments;
}
