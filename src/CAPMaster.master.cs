using System;
using System.Web;

public partial class CAPMaster : System.Web.UI.MasterPage
{
    protected int LevelId { get { return Convert.ToInt32(Session["LevelId"]); } }

    protected void Page_Init(object sender, EventArgs e)
    {
        if (Session["UserId"] == null)
            Response.Redirect("~/Login.aspx?ReturnUrl=" + HttpUtility.UrlEncode(Request.RawUrl), true);
    }
}
