/*
 * Serves a simpler staff-leave page that lists departments and, through Ajax methods, lists a
 * department's employees, renders one employee's leaves with edit and delete links, saves a leave
 * and deletes one by its id. Leaves here carry no leave type or half-day flag and are saved or
 * removed by LeaveId. Each method creates its own CAPEmpDAL, so no state is shared between calls.
 */
using System;
using System.Web;
using System.Web.UI;
using NsCAPDAL;
using System.Text;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public class Employee_StaffLeavesNew : System.Web.UI.Page
{
    protected DropDownList ddlDepartments;
    protected HtmlInputText txtFrom;
    protected HtmlInputText txtTo;

    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(Employee_StaffLeavesNew));

        CAPAdminDAL capAdmin = new CAPAdminDAL();

        // Departments are refilled on every request, postbacks included, and the first item's
        // value is then forced to "0".
        capAdmin.FillDepartments(ddlDepartments);

        ddlDepartments.Items[0].Value = "0";

        if (!IsPostBack)
        {
            ddlDepartments.Attributes.Add("onchange", "FillEmployees()");
        }
    }
    [Ajax.AjaxMethod]
    public string LoadEmployees(int DeptId, string TOrN)
    {
        CAPEmpDAL objEmp = new CAPEmpDAL();
        // Char.Parse needs TOrN to be exactly one character, otherwise it throws.
        DataTable dtl = objEmp.GetEmployeeList(DeptId, Char.Parse(TOrN));
        StringBuilder sb = new StringBuilder();

        if (dtl.Rows.Count > 0)
        {
            sb.Append("<select id='ddlEmployees' size='5' style='width:95%' onclick='OnEmployeeClick()'>");
            foreach (DataRow dr in dtl.Rows)
            {
                sb.Append("<option value='" + dr["EmployeeId"].ToString() + "'>" + HttpUtility.HtmlEncode(dr["EmployeeName"].ToString()) + " ( " + HttpUtility.HtmlEncode(dr["EmployeeCode"].ToString()) + " )</option>");
            }

        }
        else
        {
            // With no employees the select has no onclick, so clicking the "-- No Data --" entry
            // never fires OnEmployeeClick.
            sb.Append("<select id='ddlEmployees' size='5' style='width:95%'>");
            sb.Append("<option>-- No Data --</option>");

        }
        sb.Append("</select>");

        return sb.ToString();
    }

    [Ajax.AjaxMethod]
    public string GetExistingLeaves(int EmployeeId)
    {
        CAPEmpDAL objEmp = new CAPEmpDAL();
        StringBuilder sb = new StringBuilder();
        int totalLeaves = 0;
        int usedLeaves = 0;
        int spanTD = 1;
        // Totals are integers here, filled by reference by GetEmployeeLeaves.
        DataTable dtEmpLeaves = objEmp.GetEmployeeLeaves(EmployeeId, ref totalLeaves, ref usedLeaves);

        sb.Append("<table width='100%' border='0' id='TblEmpLeaves' cellspacing='1' cellpadding='2' class='gvStyleNew'>");
        sb.Append("<tr align='left' class='gvHeaderStyle'><td style='display:none'>Id</td><td>From Date</td><td>To Date</td><td>No.Of Days</td><td></td><td></td></tr>");
        if (dtEmpLeaves.Rows.Count > 0)
        {
            // With rows present the message cell spans all six columns; with none it spans one.
            spanTD = 6;
            foreach (DataRow drLeave in dtEmpLeaves.Rows)
            {
                // The hidden first cell and the Delete link both carry LeaveId, the id DeleteLeave
                // and InsUpdtEmpLeave take.
                sb.Append("<tr class='gvItemStyleNew'><td style='display:none'>" + drLeave["LeaveId"].ToString() + "</td><td>" + drLeave["FromDate"].ToString() + "</td><td>" + drLeave["ToDate"].ToString() + "</td>");
                sb.Append("<td>" + drLeave["NoOfDays"].ToString() + "</td><td><a href='#' onclick='OnEditEmpLeave(this)'>Edit</a></td><td><a href='#' onclick='_onDeleteClick(" + drLeave["LeaveId"].ToString() + ")'>Delete</a></td></tr>");
            }
        }
        else
        {
            sb.Append("<tr class='gvItemStyleNew'><td style='display:none' >Id</td><td colspan='5' style='height:30px'>No Leaves Applied Yet.</td></tr>");
        }
        sb.Append("</table>");
        sb.Append("<table width='100%' border='0'>");
        {
            string message = "";
            // A total of 0 gives the leave-rules link; otherwise the message appears only when
            // used equals total exactly.
            if (totalLeaves == 0)
            {
                message = "<a href='LeaveRulesNew.aspx'>Click here</a> to set Leave Rules";
            }
            else if (totalLeaves == usedLeaves)
            {
                message += "You don't have leaves";
            }
            if (message != "")
            {
                sb.Append("<tr><td colspan='" + spanTD + "'><span id='spnMessage' class='style24'>" + message + "</span></td></tr>");
            }
            // lblActLeaves shows totalLeaves as GetEmployeeLeaves returns it, without subtracting
            // usedLeaves.
            sb.Append("<tr ><td><b>Available Leaves&nbsp;:&nbsp;<label id='lblActLeaves'>" + totalLeaves + "</label></b></td>" + "<td><b>Used Leaves&nbsp;:&nbsp;<label id='lblUseLeaves'>" + usedLeaves + "</label></b></td></tr>");
            sb.Append("</table>");
            return sb.ToString();
        }
    }

    [Ajax.AjaxMethod]
    public string InsUpdtEmpLeave(int leaveId, int empId, string leaveFrom, string leaveTo)
    {
        CAPEmpDAL objEmp = new CAPEmpDAL();

        // Only non-empty dates are converted; an empty one reaches the DAL as "", and there is no
        // same-year check here.
        if (leaveTo != "")
        {
            leaveTo = General.DateConversion(leaveTo);
        }
        if (leaveFrom != "")
        {
            leaveFrom = General.DateConversion(leaveFrom);
        }
        return objEmp.InsertUpdateStaffLeave(leaveId, empId, leaveFrom, leaveTo);
    }

    [Ajax.AjaxMethod]
    public string DeleteLeave(int leaveId)
    {
        CAPEmpDAL objEmp = new CAPEmpDAL();
        return objEmp.DeleteStaffLeave(leaveId);


    }
}
