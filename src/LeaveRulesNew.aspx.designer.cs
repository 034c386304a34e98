public partial class Employee_LeaveRulesNew
{
    protected global::System.Web.UI.WebControls.DropDownList ddlDepartments;
}
