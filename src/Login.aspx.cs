// Stand-in for the product's sign-in (not part of this code): finds the employee by code and sets
// the session values that the pages read.
using System;
using System.Data;

public partial class Login : System.Web.UI.Page
{
    protected string Message = "";
    protected string ReturnUrl { get { return Request.QueryString["ReturnUrl"] ?? "designations.aspx"; } }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request["signout"] != null)
            Session.Clear();
        string code = Request["code"];
        if (string.IsNullOrEmpty(code))
            return;
        DataTable dt = new NsCAPDAL.CAPEmpDAL().GetEmployeeByCode(code.Trim());
        if (dt.Rows.Count == 0)
        {
            Message = "Unknown employee code";
            return;
        }
        Session["UserId"] = dt.Rows[0]["EmployeeId"];
        Session["EmpCode"] = dt.Rows[0]["EmployeeCode"];
        Session["LevelId"] = dt.Rows[0]["LevelId"];
        Response.Redirect(ReturnUrl.StartsWith("/") ? ReturnUrl : "~/" + ReturnUrl);
    }
}
