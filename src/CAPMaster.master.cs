using System;
using System.Data;
using System.Web;

public partial class CAPMaster : System.Web.UI.MasterPage
{
    protected int LevelId { get { return Convert.ToInt32(Session["LevelId"]); } }

    /// <summary>The signed-in employee's department.</summary>
    protected int DepartmentId
    {
        get
        {
            DataTable dt = new NsCAPDAL.CAPEmpDAL().GetEmployeeByCode(Convert.ToString(Session["EmpCode"]));
            return dt.Rows.Count == 0 ? 0 : Convert.ToInt32(dt.Rows[0]["DepartmentId"]);
        }
    }

    protected void Page_Init(object sender, EventArgs e)
    {
        if (Session["UserId"] == null)
            Response.Redirect("~/Login.aspx?ReturnUrl=" + HttpUtility.UrlEncode(Request.RawUrl), true);
    }
}
