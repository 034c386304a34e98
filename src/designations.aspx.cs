/*
 * Serves a designations admin page whose browser script calls three server methods through the
 * Ajax library. FillDesignations returns an HTML table of all designations, with edit and delete
 * buttons shown or hidden by the caller's flags. SaveDesignation inserts or updates one row and
 * DeleteDesignation removes one, each returning the data layer's string result. Page_Load
 * registers the page type for these calls and hooks the body onload handler.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NsCAPDAL;
using System.Text;

using Ajax;

public partial class designations : System.Web.UI.Page
{
    /// <summary>
    /// Each Ajax method assigns a new data-layer object here before use, so no call depends on
    /// state left by another.
    /// </summary>
    private NsCAPDAL.CAPAdminDAL objAdmin;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Registration runs on every request so that client script can reach the methods marked
        // AjaxMethod.
        Utility.RegisterTypeForAjax(typeof(designations));
        if (!Page.IsPostBack)
        {
            // The master page must hold a control with ID MasterBody; otherwise FindControl
            // returns null and the next line throws.
            HtmlGenericControl objBody = (HtmlGenericControl)Master.FindControl("MasterBody");
            objBody.Attributes.Add("onload", "OnDesignationsLoad()");
        }
    }

    [Ajax.AjaxMethod]
    public string FillDesignations(bool allowEdit, bool allowDelete, bool allownew)
    {
        objAdmin = new NsCAPDAL.CAPAdminDAL();
        StringBuilder strResult = new StringBuilder("");
        DataTable dt = objAdmin.GetDesignations(0);
        // A null table is reported as a database error, while an empty table yields only the
        // optional New button.
        if (dt != null)
        {
            if (allownew)
            {
                strResult.Append("<table width='75%' cellspacing='0' cellpadding='2'>");
                strResult.Append("<tr><td align='left'><input type='button' class='newbuttonStyle' value='New Designation' onclick='OnNewClick()'/></td></tr>");
                strResult.Append("</table>");
            }
            if (dt.Rows.Count > 0)
            {
                int desiHierachy;
                string desiSpancontrol;
                strResult.Append("<table width='75%' class='popupTable' cellspacing='0' cellpadding='2' id='tblDesignations'>");
                strResult.Append("<tr class='gvHeaderStyle'><td align='left'>Designation</td>");
                strResult.Append("<td align='left'>Type</td><td >&nbsp;</td><td >&nbsp;</td></tr>");
                foreach (DataRow dr in dt.Rows)
                {
                    // An empty Hierarchy becomes 0; any other text must parse as a short, or
                    // Convert.ToInt16 throws.
                    if (dr["Hierarchy"].ToString().Equals(""))
                        desiHierachy = 0;
                    else
                        desiHierachy = Convert.ToInt16(dr["Hierarchy"].ToString());
                    if (dr["spancontrol"].ToString().Equals(""))
                        desiSpancontrol = "";
                    else
                        desiSpancontrol = dr["spancontrol"].ToString();
                    // Builds the argument list for OnDesignationEditClick, with the id and
                    // hierarchy unquoted and the strings quoted. For example, id 5, "Clerk", type
                    // S, hierarchy 2, spancontrol Y give 5,'Clerk','S',2,'Y'. Newlines in the name
                    // become &nbsp; before JavaScript encoding.
                    string desigArgs = HttpUtility.JavaScriptStringEncode(dr["DesignationId"].ToString()) + ",'" + HttpUtility.JavaScriptStringEncode(dr["Designation"].ToString().Replace("\n", "&nbsp;")) + "','" + HttpUtility.JavaScriptStringEncode(dr["DesignationType"].ToString()) + "'," + desiHierachy + ",'" + HttpUtility.JavaScriptStringEncode(desiSpancontrol) + "'";
                    strResult.Append("<tr ><td align='left'>" + HttpUtility.HtmlEncode(dr["Designation"].ToString()) + "</td><td align='left'>" + HttpUtility.HtmlEncode(dr["DesignationType"].ToString()) + "</td>");
                    // The arguments are JavaScript-encoded and then HTML-attribute-encoded because
                    // they sit inside an onclick attribute. A disallowed button is hidden with
                    // display:none, so the cell and column layout stay the same.
                    strResult.Append("<td><div " + (allowEdit ? "" : "style='display:none'") + " class='editimage' onclick=\"OnDesignationEditClick(" + HttpUtility.HtmlAttributeEncode(desigArgs) + ")\"></div></td>");
                    strResult.Append("<td><div " + (allowDelete ? "" : "style='display:none'") + " class='deleteimage' onclick='OnDesignationDeleteClick(" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(dr["DesignationId"].ToString())) + ")'></div></td></tr>");
                }
                strResult.Append("</table>");
            }
        }
        else
            strResult.Append("<span class='subMainHead'>Database error...</span>");
        return strResult.ToString();
    }

    [Ajax.AjaxMethod]
    public string SaveDesignation(int desigId, string designation, string desigType, int hierarchy, string spancontrol)
    {
        objAdmin = new NsCAPDAL.CAPAdminDAL();

        // Names are converted to proper case before they are stored.
        designation = General.ToProperCase(designation);

        // An id of 0 marks a new designation ('I'); any other id updates that row ('U').
        char flag = (desigId == 0) ? 'I' : 'U';
        // desigType and spancontrol must each be a single character, or char.Parse throws before
        // the data layer is reached.
        return objAdmin.InsertUpdateDesignation(flag, desigId, designation, char.Parse(desigType), hierarchy, char.Parse(spancontrol));
    }

    [Ajax.AjaxMethod]
    public string DeleteDesignation(int desigId)
    {
        objAdmin = new NsCAPDAL.CAPAdminDAL();
        // The data layer's result string is passed back to the browser unchanged.
        return objAdmin.DeleteDesignation(desigId);
    }
}
