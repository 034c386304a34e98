/*
 * Lists the files stored for one response and streams a chosen one to the browser. Page_Load binds
 * a grid of name and size for each stored attachment that still exists under
 * ~/Employee/Responses/. The grid's Download command then sends that file.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using NsCAPDAL;

public partial class Employee_downloadAttachment : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The rid query value becomes the response id. A missing value converts to 0, and
        // non-numeric text throws.
        int ResponseId = Convert.ToInt32(Request.QueryString["rid"]);
        CAPAdminDAL objCAP = new CAPAdminDAL();
        DataTable dt = objCAP.getResponseAttachments(ResponseId);
        DataTable dt1 = new DataTable();
        dt1.Columns.Add("File", typeof(string));
        dt1.Columns.Add("Size", typeof(string));
        if (dt != null && dt.Rows.Count > 0)
        {
            foreach (DataRow dr in dt.Rows)
            {
                string attachment = dr["Attachment"].ToString();
                FileInfo fInfo = new FileInfo(Server.MapPath("~/Employee/Responses/" + attachment));                
                // Attachments missing from the folder are skipped, so the grid can have fewer rows
                // than the query returned.
                if (fInfo.Exists)
                    dt1.Rows.Add(fInfo.Name, fInfo.Length);
            }
        }
        GridView1.DataSource = dt1;
        GridView1.DataBind();
    }
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Download")
        {
            Response.Clear();
            Response.ContentType = "application/octet-stream";
            // The browser's file name is the text before the first underscore, so the argument
            // must contain one. For example, report_17.pdf downloads as report.
            int pos = Convert.ToString(e.CommandArgument).IndexOf("_");
            string fileName = e.CommandArgument.ToString().Substring(0, pos);
            Response.AppendHeader("content-disposition", "filename=" + fileName);
            Response.TransmitFile(Server.MapPath("~/Employee/Responses/") + e.CommandArgument);
            Response.End();
        }
    }
}
