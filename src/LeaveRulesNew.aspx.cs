/*
 * Serves a leave-rules page where a department is chosen and each employee's relax-day count is
 * edited. Page_Load fills the department list and, on first load, registers this class for Ajax
 * and wires the list's change event and the body onload to client script. The client calls
 * getEmployees to get an HTML table with one text box per employee, then sends the edited values
 * back to SaveEmployeeLeaveRules as two comma-separated lists.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ajax;
using System.Text;

public partial class Employee_LeaveRulesNew : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The department list is refilled on every request, postbacks included, and its first
        // item's value is then forced to "0".
        NsCAPDAL.CAPAdminDAL admin = new NsCAPDAL.CAPAdminDAL();
        admin.FillDepartments(ddlDepartments);
        ddlDepartments.Items[0].Value = "0";
        if (!IsPostBack)
        {
            HtmlGenericControl ltlBody = (HtmlGenericControl)Master.FindControl("EmpBody");
            if (ltlBody != null)
            {
                ltlBody.Attributes.Add("onload", "LeaveRulesOnLoad();");
            }
            // Runs only on first load and exposes the AjaxMethod members below to the page's
            // script.
            Utility.RegisterTypeForAjax(typeof(Employee_LeaveRulesNew));
            ddlDepartments.Attributes.Add("onchange", "getEmps(this)");
        }
    }

    [Ajax.AjaxMethod]
    public string getEmployees(int deptId, string TOrN)
    {
        StringBuilder sb = new StringBuilder();
        NsCAPDAL.CAPEmpDAL empDal = new NsCAPDAL.CAPEmpDAL();

        // TOrN must be exactly one character, since char.Parse rejects any other length.
        DataTable dt = empDal.GetEmployeesLeaveRules(deptId, char.Parse(TOrN));

        if (dt != null && dt.Rows.Count > 0)
        {
            sb.Append("<table width='100%' class='gvStyleNew' id='tblEmployees'>");
            sb.Append("<tr class='gvHeaderStyle'>");
            sb.Append("<td style='display:none;'>Employee Id</td>");
            sb.Append("<td >&nbsp;Employee Name</td>");
            sb.Append("<td align='right'>No of Leave</td>");
            sb.Append("</tr>");

            foreach (DataRow dr in dt.Rows)
            {
                sb.Append("<tr class='gvItemStyleNew'>");
                // The hidden first cell and the txt_ id suffix both carry EmployeeId, so client
                // script can pair each id with its edited value; e.g. id 42 yields a box with id
                // txt_42.
                sb.Append("<td style='display:none;'><label>" + dr["EmployeeId"].ToString() + "</label></td>");
                sb.Append("<td>&nbsp;" + HttpUtility.HtmlEncode(dr["EmployeeName"].ToString()) + " ( " + HttpUtility.HtmlEncode(dr["EmployeeCode"].ToString()) + " ) </td>");
                sb.Append("<td align='right'><input type='text' id='txt_" + dr["EmployeeId"].ToString() + "'  value='" + dr["RelaxDays"].ToString() + "' onClick=\"SelectAll('txt_" + dr["EmployeeId"].ToString() + "');\" style='text-align:right;width:50%'/></td>");
                sb.Append("</tr>");
            }
            sb.Append("</table><br>");
            sb.Append("<input type='button' value='Save' class='buttonStyle' onclick='_onSaveClick()'/>");
        }
        else
        {
            // A null or empty result returns a one-cell message table with no Save button.
            sb.Append("<table width='100%' class='gvStyleNew' id='tblEmployees'>");
            sb.Append("<tr class='gvHeaderStyle'>");
            sb.Append("<td>&nbsp;</td>");
            sb.Append("</tr>");
            sb.Append("<tr class='gvItemStyleNew'>");
            sb.Append("<td style='height:50px;' align='center'>Sorry! No Results Found.</td>");
            sb.Append("</tr>");
            sb.Append("</table>");
        }

        return sb.ToString();
    }

    [Ajax.AjaxMethod]
    public string SaveEmployeeLeaveRules(string strEmpIds, string strLeavNo)
    {
        DataTable dtEmps = new DataTable();
        dtEmps.Columns.Add("EmployeeId", System.Type.GetType("System.Int32"));
        dtEmps.Columns.Add("RelaxDays", System.Type.GetType("System.Int16"));
        // The two lists are matched by position: "3,7" with "2,5" gives rows (3,2) and (7,5), so
        // strLeavNo needs at least as many entries as strEmpIds.
        string[] arrEmps = strEmpIds.Split(',');
        string[] arrLeaveNo = strLeavNo.Split(',');
        DataRow dr = null;
        for (int i = 0; i < arrEmps.Length; i++)
        {
            dr = dtEmps.NewRow();
            // The strings are converted to the Int32 and Int16 column types on assignment, so each
            // entry must be a number within those ranges.
            dr["EmployeeId"] = arrEmps[i];
            dr["RelaxDays"] = arrLeaveNo[i];
            dtEmps.Rows.Add(dr);
        }
        // Rows are marked unchanged before the table and the raw id list go to the data layer,
        // whose string result is returned to the caller.
        dtEmps.AcceptChanges();
        NsCAPDAL.CAPEmpDAL empDal = new NsCAPDAL.CAPEmpDAL();
        return empDal.SaveEmployeesLeaveRules(strEmpIds, dtEmps);
       
    }
}
