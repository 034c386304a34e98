/*
 * Lists the files attached to one assignment and streams a chosen one to the browser. Page_Load
 * reads the aid query value, looks up attachment names, keeps only files that exist under
 * ~/Employee/Assignments/, and binds their names and byte sizes to the grid on every request. A
 * Download row command sends the named file back as an octet stream.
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

public partial class Employee_downloadFile : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing aid converts to 0; a non-numeric one throws.
        int assId = Convert.ToInt32(Request.QueryString["aid"]);
        NsCAPDAL.CAPAdminDAL obj = new NsCAPDAL.CAPAdminDAL();
        DataTable dtAtt = obj.getAttachments(assId);
        DataTable d = new DataTable();
        d.Columns.Add("File",typeof(string));
        d.Columns.Add("Size", typeof(string));
        if (dtAtt != null && dtAtt.Rows.Count > 0)
        {
            string strAtt;
            FileInfo fi;
            foreach (DataRow dr in dtAtt.Rows)
            {
                strAtt = dr["Attachment"].ToString();
                fi = new FileInfo(Server.MapPath("~/Employee/Assignments/" + strAtt));
                if (fi.Exists)
                    d.Rows.Add(fi.Name, fi.Length);
            }
            
        }
        GridView1.DataSource = d;
        GridView1.DataBind();
    }
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Download")
        {
            // The trailing separator makes the prefix test below match only paths inside the
            // folder, not a sibling folder whose name starts the same.
            string baseDir = Path.GetFullPath(Server.MapPath("~/Employee/Assignments/"));
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseDir += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(Path.Combine(baseDir, Convert.ToString(e.CommandArgument)));
            if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
            {
                // A path resolving outside the folder ends the command with no response content.
                return;
            }
            Response.Clear();
            Response.ContentType = "application/octet-stream";

            // The download name is the text before the first underscore, e.g. report_17.pdf
            // becomes report, so the argument must contain one.
            int pos = Convert.ToString(e.CommandArgument).IndexOf("_");
            string fileName = e.CommandArgument.ToString().Substring(0, pos);
           
            Response.AppendHeader("content-disposition", "filename=" + fileName);
            Response.TransmitFile(fullPath);
            Response.End();
        }
    }
}
