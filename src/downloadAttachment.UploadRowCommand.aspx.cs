/*
 * Streams a stored attachment as a PDF when a grid row command fires, and turns I/O failures into
 * an HTTP 404.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

public partial class Employee_downloadAttachment : System.Web.UI.Page
{


    protected void GridView1_UploadRowCommand(object sender, GridViewCommandEventArgs e)
    {
        try
        {
            // Path.GetFileName drops any directory part, so only a file directly under
            // Upload/Attachments is read.
            string fileName = Path.GetFileName(Convert.ToString(e.CommandArgument));
            Response.Clear();
            Response.ContentType = "application/pdf";
            Response.AddHeader("Content-Disposition", "filename=\"" + fileName + "\"");
            Response.WriteFile(Server.MapPath("~/Upload/Attachments/") + fileName);
            // Response.End ends the page so no markup is appended to the file bytes.
            Response.End();
        }
        catch (IOException ex)
        {
            // Any IOException, such as a missing file, is reported as 404 with the original
            // exception kept as the inner exception.
            throw new HttpException(404, ex.Message, ex);
        }
    }
}
