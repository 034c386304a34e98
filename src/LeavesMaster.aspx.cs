/*
 * Manages leave types for a page whose client script calls these methods. getLeaveTypes renders
 * the list with Edit and Delete links, and each Edit link passes its row's fields to
 * OnLeaveTypeEditClick. SaveLeaveTypes inserts or updates depending on the id, and DeleteLeaveType
 * removes one by id.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using NsCAPDAL;
using System.Text;
using Ajax;

public partial class Employee_LeavesMaster : System.Web.UI.Page
{
    CAPAdminDAL objAdmin;
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Employee_LeavesMaster));
        if (!IsPostBack)
        {
            HtmlGenericControl MasterBody = ((HtmlGenericControl)Master.FindControl("MasterBody"));
            // Sets the body's onload handler to OnLoad on first load only.
            MasterBody.Attributes.Add("onload", "OnLoad()");
        }
    }
    [AjaxMethod]
    public string getLeaveTypes(bool allowEdit, bool allowDelete)
    {
        objAdmin = new CAPAdminDAL();
        StringBuilder objstr = new StringBuilder();
        DataTable dt = objAdmin.GetLeaveTypes(0);
        if (dt != null)
        {
            if (dt.Rows.Count > 0)
            {
                objstr.Append("<table width='75%' class='popupTable' cellspacing='0' cellpadding='2' id='tblLeaveTypes'>");
                objstr.Append("<tr class='gvHeaderStyle'>");
                objstr.Append("<td style='width:35%' align='left'>Leave</td>");
                objstr.Append("<td style='width:15%' align='left' nowrap='nowrap'>Short Name</td>");
                objstr.Append("<td style='width:20%' align='left'>Type</td>");
                objstr.Append("<td style='width:15%'>&nbsp;</td><td style='width:15%'>&nbsp;</td></tr>");
                int id;
                foreach (DataRow dr in dt.Rows)
                {
                    // Convert.ToInt16 throws OverflowException for an id outside the Int16 range.
                    id = Convert.ToInt16(dr["LId"]);
                    objstr.Append("<tr >");
                    objstr.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["LName"].ToString()) + "</td>");
                    objstr.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["LSName"].ToString()) + "</td>");
                    objstr.Append("<td align='left'>" + dr["LType"].ToString() + "</td>");
                    // The row whose id equals CAPEmpDAL.CompensationLeaveId gets its name, short
                    // name and type but no Edit or Delete links.
                    if (id != CAPEmpDAL.CompensationLeaveId)
                    {
                        // Names are JavaScript-encoded, then HTML-encoded, for the quoted onclick;
                        // when edit or delete isn't allowed the link stays in the markup but is
                        // hidden with display:none.
                        objstr.Append("<td><span " + (!allowEdit ? "style='display:none'" : "") + " class='spanLink' onclick=\"OnLeaveTypeEditClick(" + dr["LId"].ToString() + ",'" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(dr["LName"].ToString())) + "','" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(dr["LSName"].ToString())) + "','" + dr["LType"].ToString() + "','" + dr["IncludePH"].ToString() + "', '" + dr["HODLimit"].ToString() + "', '" + dr["CheckEligibility"].ToString() + "', '" + dr["UploadDocs"].ToString() + "' )\">Edit</span></td>"
                            + "<td><span " + (!allowDelete ? "style='display:none'" : "") + " class='spanLink' onclick='OnLeaveTypeDeleteClick(" + dr["LId"].ToString() + ")'>Delete</span></td></tr>");
                    }
                }
                objstr.Append("</table>");
            }
            else
            {
                // No rows gives a "no data" table, while a null table (see the else below) gives a
                // database error.
                objstr.Append("<table width='75%' class='innerTable' cellspacing='0' cellpadding='2'>");
                objstr.Append("<tr class='gvHeaderStyle'><td>Sorry! No data found.</td></tr>");
                objstr.Append("</table>");
            }
        }
        else
        {
            objstr.Append("<span class='subMainHead'>Database error...</span>");
        }
        return objstr.ToString();
    }

    [AjaxMethod]
    public string SaveLeaveTypes(int Lid, string Leave, string ShortName,string hodlimit, string LType, string IncPH,string chkLE,string chkupload)
    {
        objAdmin = new CAPAdminDAL();
        // The leave name is proper-cased before it is stored.
        Leave = General.ToProperCase(Leave);
        // Lid 0 means insert ('I'); any other id means update ('U') of that row.
        char mode = Lid == 0 ? 'I' : 'U';
        // int.Parse throws on a non-numeric limit, and char.Parse needs exactly one character, so
        // "" or a longer value throws FormatException.
        return objAdmin.InsertUpdateLeaveType(mode, Lid, Leave, ShortName,int.Parse( hodlimit), char.Parse(LType), char.Parse(IncPH), char.Parse(chkLE), char.Parse(chkupload));
    }

    [AjaxMethod]
    public string DeleteLeaveType(int LId)
    {
        // This local object shadows the class field.
        CAPAdminDAL objAdmin = new CAPAdminDAL();
        return objAdmin.DeleteLeaveType(LId);
    }
}
