/*
 * Drives a page where choosing a department fills an employee dropdown and a certificate checklist
 * records dates and original or copy per certificate. Page_Load binds the departments with a
 * placeholder row and wires the dropdown's change event to _fillEmployees. The Ajax methods build
 * their HTML from data-layer tables, except saving, loading and acknowledgement, which are handed
 * to General unchanged.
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

public partial class Employee_EmployeCheckList : System.Web.UI.Page
{
    /// <summary>
    /// Assigned only in FillEmployees.
    /// </summary>
    CAPEmpDAL objEmp;
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Employee_EmployeCheckList));
        // AjaxGeneral is registered alongside this page so its methods are callable from the same
        // client script.
        Utility.RegisterTypeForAjax(typeof(AjaxGeneral));

        if (!IsPostBack)
        {
            CAPAdminDAL objAdmin = new CAPAdminDAL();
            DataTable dt = objAdmin.GetDepartments(0);
            // Inserting a placeholder with id 0 at index 0 makes it the default choice;
            // FillEmployees returns "" for any id of 0 or below.
            DataRow dr = dt.NewRow();
            dr["DepartmentId"] = 0;
            dr["DepartmentName"] = "-Select Department-";
            dt.Rows.InsertAt(dr, 0);
            ddlDepartment.DataTextField = "DepartmentName";
            ddlDepartment.DataValueField = "DepartmentId";
            ddlDepartment.DataSource = dt;
            ddlDepartment.DataBind();
            ddlDepartment.Attributes.Add("onchange", "_fillEmployees()");
            HtmlGenericControl MasterBody = ((HtmlGenericControl)Master.FindControl("MasterBody"));
            if (MasterBody != null)
            {
                MasterBody.Attributes.Add("onload", "_onBodyLoad()");
            }
        }
    }
    [AjaxMethod]
    public string FillEmployees(int DepartmentId)
    {
        StringBuilder objStr = new StringBuilder();
        if (DepartmentId > 0)
        {
            objEmp = new CAPEmpDAL();
            // Only the first table of the returned set is read; no rows also gives "".
            DataTable dt = objEmp.GetEmployeesList(DepartmentId).Tables[0];

            if (dt.Rows.Count > 0)
            {
                objStr.Append("<select id='ddlEmployee' onchange=\"_onCancelClick()\"><option value='0'>-Select Employee-</option>");
                foreach (DataRow drEmp in dt.Rows)
                {
                    // Pads the code to 15 characters with U+00A0, decoded from &nbsp;, so names
                    // start after a fixed-width code, e.g. "E12" gets 12 padding characters;
                    // longer codes are not cut.
                    string tmpStr = drEmp["EmployeeCode"].ToString().PadRight(15, Convert.ToChar(Server.HtmlDecode("&nbsp;"))) + drEmp["EmployeeName"].ToString();
                    objStr.Append("<option value='" + drEmp["EmployeeId"].ToString() + "'>" + HttpUtility.HtmlEncode(tmpStr) + "</option>");
                }
                objStr.Append("</select>");
            }
        }
        return objStr.ToString();
    }
    [AjaxMethod]
    public string FillCertificates(bool AllowNew)
    {
        StringBuilder objStr = new StringBuilder();
        CAPAdminDAL objAdmin = new CAPAdminDAL();
        DataTable dt = objAdmin.GetCertificates('E', true);
        if (dt != null)
        {
            objStr.Append("<table cellpadding='2' cellspacing='0' id='tblCertificates' width='95%' class='popupTable'>");
            // The hidden first cell of each row holds CId; the header checkbox calls
            // OnClickHeaderCheckBox for the whole table.
            objStr.Append("<tr class='gvHeaderStyle'><td style='display:none'></td><td style='width:5%'><input type='checkbox' onclick=\"OnClickHeaderCheckBox('tblCertificates',1,this,null)\"/></td><td align='left'>Certificate</td>");
            objStr.Append("<td align='left'>Date</td><td></td><td></td><td></td></tr>");
            int i = 1;
            foreach (DataRow dr in dt.Rows)
            {
                objStr.Append("<tr>");
                // The counter i ties each row's ids together (chk1, txtDate1, radO1, radZ1).
                objStr.Append("<td style='display:none'>" + dr["CId"].ToString() + "</td><td><input type='checkbox' id='chk" + i + "'/></td>");
                objStr.Append("<td align='left'>" + dr["CName"].ToString() + "</td>");
                objStr.Append("<td align='left'>");
                objStr.Append("<input type='text' id='txtDate" + i + "' class='datePicker'/>");
                objStr.Append("</td>");
                // Radios share the name rad+i, so each row has one choice, and Original starts
                // selected.
                objStr.Append("<td align='right'><input type='radio' id='radO" + i + "' checked='checked' name='rad" + i + "'/>&nbsp;Original</td>");
                objStr.Append("<td><input type='radio' id='radZ" + i + "' name='rad" + i + "'/>&nbspZerox</td>");
                objStr.Append("<td></td>");
                objStr.Append("</tr>");
                i = i + 1;
            }
            objStr.Append("<tr><td colspan='7' style='white-space:nowrap'>");
            // When AllowNew is false only Save is disabled; Cancel and Acknowledgement still work.
            objStr.Append("<input type='button' value='Save' class='buttonStyle' onclick='_onSaveClick()' " + (AllowNew ? "" : "disabled='disabled'") + "/>&nbsp;");
            objStr.Append("<input type='button' value='Cancel' class='buttonStyle' onclick='_onCancelClick()'/>");
            objStr.Append("<input type='button' value='Acknowledgement' class='buttonStyle' id='btnReport' onclick='_showReport()'/>");
            objStr.Append("</td></tr>");
            objStr.Append("</table>");
        }
        else
        {
            // Only a null table gives this message; an empty one gives a table with just the
            // header and buttons.
            objStr.Append("<span class='style24'>Sorry, database error..!</span>");
        }
        return objStr.ToString();
    }
    [AjaxMethod]
    public string SaveEmployeeCheckList(int EmployeeId, int[] CIds, string[] Dates, string[] Types,string empName,string[] arrCheckList, string[] arrfilename, string[] arrmode)
    {
        General objgenaral = new General();
        // All arguments pass through to General unchanged, and its string is returned as is.
        return objgenaral.EmployeeCheckListSave(EmployeeId, CIds, Dates, Types, empName, arrCheckList, arrfilename,arrmode);
    }

    [AjaxMethod]
    public string ShowEmployeeList(int empid)
    {
        General objgenaral = new General();
        // The second argument is fixed to true for this page.
        return objgenaral.LoadEmployeeCheckList(empid, true);
    }

    [AjaxMethod]
    public string ShowAcknowledge(string empName, string submitDate,string[] arrList)
    {
        General objgenaral = new General();
        return objgenaral.GenerateEmployeeCheckListAcknowledgement(empName, submitDate, arrList);
    }

}
