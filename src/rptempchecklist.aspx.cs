/*
 * Builds an employee check-list report, grouped by department, listing each employee's
 * certificates. On first load Page_Load fills the department drop-down with an "-All-" entry of id
 * 0 on top and hooks the drop-down change and body onload to client script; Ajax registration runs
 * on every request. The client then calls ShowReport with the department ids and names to print
 * plus the chosen id, and gets back the report as HTML.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Ajax;


public partial class Employee_rptempchecklist : System.Web.UI.Page
{
    /// <summary>
    /// Assigned before use in each method rather than relied on across requests, since Page_Load
    /// sets it only when not a postback.
    /// </summary>
    NsCAPDAL.CAPAdminDAL objAdmin;
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Employee_rptempchecklist));
        if (!IsPostBack)
        {
            objAdmin = new NsCAPDAL.CAPAdminDAL();
            DataTable dt = objAdmin.GetDepartments(0);
            DataRow drAll = dt.NewRow();
            drAll["DepartmentId"] = 0;
            drAll["DepartmentName"] = "-All-";
            // Inserting at index 0 puts "-All-" first, so it is the selected item after binding.
            dt.Rows.InsertAt(drAll, 0);
            ddlDept.DataTextField = "DepartmentName";
            ddlDept.DataValueField = "DepartmentId";
            ddlDept.DataSource = dt;
            ddlDept.DataBind();
            ddlDept.Attributes.Add("onchange", "_showList()");

            HtmlGenericControl EmpBody = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (EmpBody != null)
            {
                EmpBody.Attributes.Add("onload", "_onBodyLoad()");
            }
        }
    }

    [Ajax.AjaxMethod]
    public string ShowReport(int[] arrDeptId, string[] arrdeptName, int deptId)
    {
        StringBuilder sb = new StringBuilder();
        objAdmin = new NsCAPDAL.CAPAdminDAL();
        // The report expects two tables back: employees first, certificates second.
        DataSet ds = objAdmin.ShowEmployeeCheckList(deptId);
        if (ds != null)
        {
            DataTable dtEmps = ds.Tables[0];
            DataTable dtCert = ds.Tables[1];
            sb.Append("<center><div id='tblReport' style='background-color:White'>");
            sb.Append("<table width='95%'  cellspacing='0' cellpadding='2' class='reportTable'>");
            sb.Append("<tr><td>" + General.ReportHead("EMPLOYEES CHECK LIST") + "</td></tr>");
            sb.Append("<tr><td><table width='100%' cellspacing='0' cellpadding='2'>");
            // arrDeptId and arrdeptName are parallel arrays read by the same index, so the names
            // array must be at least as long; a department with no matching employee rows is
            // skipped entirely, heading included.
            for (int i = 0; i < arrDeptId.Length; i++)
            {
                DataRow[] drs = dtEmps.Select("DepartmentId=" + arrDeptId[i]);
                if (drs.Length > 0)
                {
                    // Serial numbers restart at 1 for each department.
                    int sno = 1;
                    sb.Append("<tr class='reportHeading2WithBackground'><td colspan='5'>" + arrdeptName[i] + "</td></tr>");
                    sb.Append("<tr align='left' class='reportHeading2WithBackground'><td class='headcellBorder' align='center'>Sl.No.</td><td class='headcellBorder'>Emp.Code</td><td class='headcellBorder'>Emp.Name</td><td class='headcellBorder'>Designation</td><td class='headcellBorder'>Certificates</td></tr>");
                    foreach(DataRow dr in drs){
                        sb.Append("<tr align='left' >");
                        // Certificates are looked up per employee by EmployeeId; e.g. an employee
                        // with two rows in the second table gets a nested two-row table.
                        DataRow[] drCert = dtCert.Select("EmployeeId=" + dr["EmployeeId"].ToString());
                        sb.Append("<td class='cellBorder' align='center'>" + sno + "</td>");
                        sb.Append("<td class='cellBorder'>" + dr["EmployeeCode"].ToString() + "</td>");
                        sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["EmployeeName"].ToString()) + "</td>");
                        sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["Designation"].ToString()) + "</td>");
                        sb.Append("<td valign='top' class='cellBorder'>");
                        if (drCert.Length > 0)
                        {
                            sb.Append("<table width='100%' cellspacing='1' cellpadding='2'>");
                            foreach (DataRow drc in drCert)
                            {
                                sb.Append("<tr align='left'>");
                                sb.Append("<td style='width:65%;' class='cellBorder'>" + drc["CName"].ToString() + "</td>");
                                sb.Append("<td style='width:15%;' class='cellBorder'>" );
                                // Only the value "O" shows Original; any other value, empty
                                // included, shows Zerox.
                                if (drc["OriginalZerox"].ToString() == "O")
                                { sb.Append("Original"); }
                                else { sb.Append("Zerox"); }
                                sb.Append("</td>");
                                sb.Append("<td class='cellBorder'>" + drc["DOS"].ToString() + "</td>");
                                sb.Append("</tr>");
                            
                            }
                            sb.Append("</table>");
                        }
                        else { sb.Append("-"); }
                        sb.Append("</td>");
                        sb.Append("</tr>");
                        sno++;
                    }
                }
            }
            sb.Append("</table></td></tr>");
            sb.Append("</table>");
            sb.Append("</div></center><br/>");
            // The second argument is client script text that empties #divReport and names
            // ResizeIFrame.
            sb.Append(General.AppendUtilityButtons(true, "$('#divReport').html('');ResizeIFrame"));   
        }
        else
        {
            // A null data set yields only this message, without the report markup or buttons.
            sb.Append("<span class='style24'>Sorry, database error !</span>");
        }
        return sb.ToString();
    }
}
