using System;
using System.Web;

public partial class CAPMaster : System.Web.UI.MasterPage
{
    protected int LevelId { get { return Convert.ToInt32(Session["LevelId"]); } }

    /// <summary>A staff user's own department (common.js chooses it for them); not looked up for an administrator.</summary>
    protected int DepartmentId { get { return LevelId == 1 ? 0 : General.UserDepartmentId(); } }

    protected void Page_Init(object sender, EventArgs e)
    {
        if (Session["UserId"] == null)
            Response.Redirect("~/Login.aspx?ReturnUrl=" + HttpUtility.UrlEncode(Request.RawUrl), true);
    }
}
