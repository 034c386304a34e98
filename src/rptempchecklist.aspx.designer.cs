public partial class Employee_rptempchecklist
{
    protected global::System.Web.UI.WebControls.DropDownList ddlDept;
}
