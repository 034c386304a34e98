public partial class Employee_downloadFile
{
    protected global::System.Web.UI.WebControls.GridView GridView1;
}
