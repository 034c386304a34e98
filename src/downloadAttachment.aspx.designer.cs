public partial class Employee_downloadAttachment
{
    protected global::System.Web.UI.WebControls.GridView GridView1;
}
