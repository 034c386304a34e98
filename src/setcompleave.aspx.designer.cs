public partial class Employee_setcompleave
{
    protected global::System.Web.UI.WebControls.DropDownList ddlDept;
}
