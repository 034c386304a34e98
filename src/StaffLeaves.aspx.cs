/*
 * Serves a staff-leave admin page: on first load it fills the department, month and year
 * dropdowns, and a "download" query string turns the request into an Excel file of leaves. The
 * Ajax methods build HTML fragments for the browser: a designation select, a leave-type select and
 * an employee list. GetExistingLeaves renders one employee's leaves of one type in a year, with
 * totals and edit/delete icons. InsUpdtEmpLeave and DeleteStaffLeave write through CAPEmpDAL and
 * return its string result. The handlers onchange='FillEmployees()', OnEmployeeClick(),
 * OnEditEmpLeave(this) and _onDeleteClick(slno) named in this markup are expected in page script.
 */
using System;
using System.Web.UI;
using System.Text;
using NsCAPDAL;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Web;


public class StaffLeaves : System.Web.UI.Page
{
    private CAPAdminDAL objAdmin;
    private CAPEmpDAL objEmp;
    protected DropDownList ddlDept;
    protected DropDownList ddlMonth;
    protected DropDownList ddlYear;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The download check is outside the IsPostBack test, so it runs on any request, postbacks
        // included.
        if (Request.QueryString["download"] != null)
        {
            DownloadLeaves(Request.QueryString["download"]);
        }
        if (!IsPostBack)
        {
            // The page type and Employee_LeavesMaster are both registered, so the page script can
            // call Ajax methods of either class.
            Ajax.Utility.RegisterTypeForAjax(typeof(StaffLeaves));
            Ajax.Utility.RegisterTypeForAjax(typeof(Employee_LeavesMaster));
            // fill monts
            List<string> Months = General.MonthsList();

            ddlMonth.DataSource = Months;
            ddlMonth.DataBind();
            // The month is chosen by its abbreviated name in server local time, so the values from
            // General.MonthsList must match the "MMM" format for anything to be selected.
            ddlMonth.SelectedIndex = ddlMonth.Items.IndexOf(ddlMonth.Items.FindByValue(DateTime.Now.ToString("MMM")));


            // fill years
            {
                // The list offers the previous, current and next year as seen by
                // ConvertUTCTimeToIndianTime, with the middle one selected: for a current year Y
                // the items are Y-1, Y, Y+1 and Y is picked.
                int year = General.ConvertUTCTimeToIndianTime().Year - 1;
                ddlYear.Items.Add(year.ToString());
                year++;
                ddlYear.Items.Add(year.ToString());
                year++;
                ddlYear.Items.Add(year.ToString());
                ddlYear.SelectedIndex = ddlYear.Items.IndexOf(ddlYear.Items.FindByValue(General.ConvertUTCTimeToIndianTime().Year.ToString()));

                objAdmin = new CAPAdminDAL();
                ddlDept.DataTextField = "DepartmentName";
                ddlDept.DataValueField = "DepartmentId";
                ddlDept.DataSource = objAdmin.GetDepartments(0);
                ddlDept.DataBind();
                ddlDept.Attributes.Add("onchange", "FillEmployees()");
                // Runs after DataBind, so the department list is already filled when it is passed
                // on.
                General.SetStaffDepartment(ddlDept);
            } 
        }
    }

    // The staff leaves of a department (0 = all) in a month (0 = every month) of a year as an Excel download;
    // the template is its header row alone.
    private void DownloadLeaves(string kind)
    {
        // The header row is always written, so any kind other than "data" yields a file holding
        // only the headers, named StaffLeavesTemplate.
        StringBuilder sb = new StringBuilder("<table border='1'><tr><th>Emp.Code</th><th>Emp.Name</th><th>Leave Type</th><th>From Date</th><th>To Date</th><th>No.Of Days</th><th>Half Day</th></tr>");
        if (kind == "data")
        {
            objEmp = new CAPEmpDAL();
            // dept, month and year come straight from the query string; Convert.ToInt32 turns a
            // missing value into 0 and throws FormatException on non-numeric text.
            foreach (DataRow dr in objEmp.GetStaffLeaves(Convert.ToInt32(Request.QueryString["dept"]), Convert.ToInt32(Request.QueryString["month"]), Convert.ToInt32(Request.QueryString["year"])).Rows)
            {
                sb.Append("<tr><td>" + dr["EmployeeCode"] + "</td><td>" + HttpUtility.HtmlEncode(dr["EmployeeName"].ToString()) + "</td><td>" + HttpUtility.HtmlEncode(dr["LName"].ToString()) + "</td><td>" + dr["FromDate"] + "</td><td>" + dr["ToDate"] + "</td><td>" + dr["NoOfDays"] + "</td><td>" + dr["HalfDayOn"] + "</td></tr>");
            }
        }
        General.SendExcel(kind == "data" ? "StaffLeaves" : "StaffLeavesTemplate", sb.Append("</table>").ToString());
    }

    [Ajax.AjaxMethod]
    public string LoadDesignations(String desigType)
    {
        objAdmin = new CAPAdminDAL();
        // Char.Parse needs desigType to be exactly one character, otherwise it throws.
        DataTable dtDesigns = objAdmin.GetDesignations(Char.Parse(desigType));
        StringBuilder sb = new StringBuilder();
        // The first option has value 0, so the select reads 0 until a real designation is chosen.
        sb.Append("<select id='ddlDesignations' style='width:90%' onchange='FillEmployees()'><option value='0'>-Select-</option>");
        foreach (DataRow drDesig in dtDesigns.Rows)
        {
            sb.Append("<option value='" + drDesig["DesignationId"].ToString() + "'>" + HttpUtility.HtmlEncode(drDesig["Designation"].ToString()) + "</option>");
        }
        sb.Append("</select>");
        return sb.ToString();
    }

    [Ajax.AjaxMethod]
    public string LoadLeaveTypes()
    {
        objAdmin = new CAPAdminDAL();
        DataTable dtLeaveTypes = objAdmin.GetLeaveTypes(0);
        StringBuilder sb = new StringBuilder();
        // Unlike the designation list there is no placeholder option, so the first leave type is
        // selected by default.
        sb.Append("<select id='ddlLeaveType' onchange='OnEmployeeClick()'  >");
        foreach (DataRow drLeave in dtLeaveTypes.Rows)
        {
            sb.Append("<option value='" + drLeave["LId"].ToString() + "'>" + HttpUtility.HtmlEncode(drLeave["LName"].ToString()) + "</option>");
        }
        sb.Append("</select>");
        return sb.ToString();
    }

    [Ajax.AjaxMethod]
    public string LoadEmployees(int DesignationId, int deptId)
    {
        objEmp = new CAPEmpDAL();
        // The DAL takes the department first and the designation second, the reverse of this
        // method's parameter order.
        DataTable dtl = objEmp.GetEmployeesList(deptId, DesignationId).Tables[0];
        StringBuilder sb = new StringBuilder();
        sb.Append("<select id='ddlEmployees' size='5' style='width:95%' onclick='OnEmployeeClick()'>");
        foreach (DataRow dr in dtl.Rows)
        {
            // Each option shows "Name ( Code )" while its value carries EmployeeId.
            sb.Append("<option value='" + dr["EmployeeId"].ToString() + "'>" + HttpUtility.HtmlEncode(dr["EmployeeName"].ToString()) + " ( " + HttpUtility.HtmlEncode(dr["EmployeeCode"].ToString()) + " )</option>");
        }
        sb.Append("</select>");

        return sb.ToString();
    }

    [Ajax.AjaxMethod]
    public string DeleteStaffLeave(int slno, int EmployeeId, int LeaveId)
    {
        // A local CAPEmpDAL is used here, leaving the objEmp field untouched.
        CAPEmpDAL objEmp = new CAPEmpDAL();
        return objEmp.DeleteEmployeeLeave(slno, EmployeeId, LeaveId);
    }

    [Ajax.AjaxMethod]
    public string GetExistingLeaves(int LeaveId, int EmployeeId,int  applyingyear, bool allowedit, bool allowdelete)
    {
        objEmp = new CAPEmpDAL();
     
        StringBuilder sb = new StringBuilder();
        double totalLeaves = 0;
        double usedLeaves = 0;
        double AvailableLeaves = 0;
        // totalLeaves and usedLeaves are filled by reference alongside the returned rows; when
        // totalLeaves comes back as -2000, AvailableLeaves stays 0, no message is chosen and the
        // totals row is hidden.
        DataTable dtEmpLeaves = objEmp.GetEmployeeLeaves(EmployeeId, LeaveId, ref totalLeaves, ref usedLeaves, applyingyear);
        if (totalLeaves != -2000)
        {
            // For example, 12 total and 4.5 used gives 7.5 available; doubles keep half days.
            AvailableLeaves = totalLeaves - usedLeaves;
        }



        sb.Append("<table width='100%' border='0' id='TblEmpLeaves' cellspacing='0' cellpadding='2' class='popupTable'>");
        sb.Append("<tr align='left' class='gvHeaderStyle'><td style='display:none'>Id</td><td>From Date</td><td>To Date</td><td>No.Of Days</td><td>Half Day</td><td></td><td></td></tr>");
        if (dtEmpLeaves.Rows.Count > 0)
        {
            foreach (DataRow drLeave in dtEmpLeaves.Rows)
            {

                // The first, hidden cell carries Slno, the same value the delete icon passes to
                // _onDeleteClick.
                sb.Append("<tr class='gvItemStyleNew'><td style='display:none'>" + drLeave["Slno"].ToString() + "</td>");

                sb.Append("<td>" + drLeave["FromDate"].ToString() + "</td><td>" + drLeave["ToDate"].ToString() + "</td>");
                sb.Append("<td>" + drLeave["NoOfDays"].ToString() + "</td><td>" + drLeave["isHalfDay"].ToString() + "</td>");
                sb.Append("<td>");
                // Rows of CAPEmpDAL.CompensationLeaveId never get an edit icon, even when
                // allowedit is true.
                if (LeaveId != CAPEmpDAL.CompensationLeaveId)
                {
                    if (allowedit)
                    {
                        sb.Append("<div class='editimage' onclick='OnEditEmpLeave(this)' title='edit'></div>");
                    }
                }
                sb.Append("</td>");
                sb.Append("<td>");
                if (allowdelete)
                {
                    sb.Append("<div class='deleteimage' onclick='_onDeleteClick(" + drLeave["Slno"].ToString() + ")'></div>");
                }
                sb.Append("</td>");
                sb.Append("</tr>");
            }
        }
        else
        {
            sb.Append("<tr class='gvItemStyleNew'><td style='display:none'>Id</td><td colspan='5' style='height:30px'>No Leaves Applied Yet.</td></tr>");
        }
        sb.Append("</table>");
        sb.Append("<table width='100%' border='0'>");
        {
            string message = "";
            if (totalLeaves != -2000)
            {
                // A total of exactly 0 takes the leave-rules link before the "no leaves" check is
                // reached.
                if (totalLeaves == 0)
                {
                    message = "<a href='LeaveRulesNew.aspx'>Click here</a> to set Leave Rules";
                }
                else if ((LeaveId != CAPEmpDAL.CompensationLeaveId && AvailableLeaves <= 0) || (LeaveId == CAPEmpDAL.CompensationLeaveId && totalLeaves <= 0))
                {
                    message += "You don't have leaves";
                }
            }
            if (message != "")
            {
                sb.Append("<tr><td colspan='2'><span id='spnMessage' class='style24'>" + message + "</span></td></tr>");
            }
            if (LeaveId != CAPEmpDAL.CompensationLeaveId)
            {
                // Available shows the computed balance, unless the total is negative, in which
                // case it shows the total itself.
                sb.Append("<tr " + (totalLeaves == -2000 ? "style='display:none'" : "") + "><td><b>Total Leaves &nbsp;:&nbsp;" + totalLeaves + " </b></td>" + "<td><b>Used Leaves&nbsp;:&nbsp;<label id='lblUseLeaves'>" + usedLeaves + "</label></b></td><td><b>Available Leaves&nbsp;:&nbsp;" + "<label id='lblActLeaves'>" + (totalLeaves < 0 ? totalLeaves : AvailableLeaves) + "</label></b></td></tr>");
            }
            else
            {
                // For compensation leave the Available label repeats totalLeaves rather than a
                // computed balance.
                sb.Append("<tr " + (totalLeaves == -2000 ? "style='display:none'" : "") + "><td><b>Total Leaves &nbsp;:&nbsp;" + totalLeaves + " </b></td>" + "<td><b>Used Leaves&nbsp;:&nbsp;<label id='lblUseLeaves'>" + usedLeaves + "</label></b></td><td><b>Available Leaves&nbsp;:&nbsp;" + "<label id='lblActLeaves'>" + totalLeaves + "</label></b></td></tr>");
            }
            sb.Append("</table>");
            return sb.ToString();
        }
    }

    [Ajax.AjaxMethod]
    public string InsUpdtEmpLeave(int Slno, int empId, int leaveId, string leaveFrom, string leaveTo, string HalfDayOn)
    {
        objEmp = new CAPEmpDAL();

        // An empty To date makes the leave a single day ending on the From date; leaveTo is set
        // before leaveFrom is converted, so DateConversion gets the raw From text rather than its
        // own output.
        if (leaveTo != "")
        {
            leaveTo = General.DateConversion(leaveTo);
        }
        else
        {
            leaveTo = General.DateConversion(leaveFrom);
        }
        if (leaveFrom != "")
        {
            leaveFrom = General.DateConversion(leaveFrom);
        }

        DateTime frndt = DateTime.Parse(leaveFrom);
        // A leave whose From and To fall in different years is refused with a message and nothing
        // is saved.
        if (frndt.Year != DateTime.Parse(leaveTo).Year)
        {
            return "Can't apply leave for different years";
        }

        return objEmp.InsertUpdateStaffLeave(Slno, empId, leaveId, leaveFrom, leaveTo, HalfDayOn, 'A', null, "Applied from staff module", "", true);
    }
}
