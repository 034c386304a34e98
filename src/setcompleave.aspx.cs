/*
 * Records the dates on which staff worked to earn compensation leave. On first load it fills the
 * department list under a select placeholder of value 0. Client script then calls FillStaff to get
 * a staff list as HTML, SaveLeave to store a worked date, FillEmployeeLeaves to show a person's
 * stored dates and DeleteLeave to remove one. Each Ajax method creates its own CAPEmpDAL before
 * use, so none depends on Page_Load having set the fields.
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
using System.Text;
using NsCAPDAL;

public partial class Employee_setcompleave : System.Web.UI.Page
{
    /// <summary>
    /// Page_Load assigns objAdmin only on first load, and each Ajax method assigns a new objEmp.
    /// </summary>
    CAPAdminDAL objAdmin;
    CAPEmpDAL objEmp;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(Employee_setcompleave));
        if (!IsPostBack)
        {
            objAdmin = new CAPAdminDAL();
            ddlDept.DataTextField = "DepartmentName";
            ddlDept.DataValueField = "DepartmentId";
            ddlDept.DataSource = objAdmin.GetDepartments(0);
            ddlDept.DataBind();
            ddlDept.Items.Insert(0, new ListItem("-Select Department-", "0"));
            ddlDept.Attributes.Add("onchange", "fillStaff(this)");
            General.SetStaffDepartment(ddlDept);
        }
    }

    [Ajax.AjaxMethod]
    public string FillStaff(int deptId)
    {
        StringBuilder sbLeaves = new StringBuilder();

        sbLeaves.Append("<select id='lstStaff' size='10' onclick='showDate(this)' style='width:50%' >");
        // Department 0, the placeholder, returns an empty select.
        if (deptId > 0)
        {
            objEmp = new CAPEmpDAL();
            var dtStaff = objEmp.GetEmployeesList(deptId).Tables[0];
            if (dtStaff != null)
            {
                foreach (DataRow dr in dtStaff.Rows)
                {
                    sbLeaves.Append("<option value='" + dr["EmployeeId"].ToString() + "'>");
                    // The code is left-padded to 15 characters with the non-breaking space decoded
                    // from &nbsp;, so it stays apart from the name. For example, code E12 gets 12
                    // of them. The whole text is then HTML-encoded.
                    string nameAndCode = dr["EmployeeName"].ToString() + dr["EmployeeCode"].ToString().PadLeft(15, Convert.ToChar(Server.HtmlDecode("&nbsp;")));
                    sbLeaves.Append(HttpUtility.HtmlEncode(nameAndCode));
                    sbLeaves.Append("</option>");
                }
            }
        }
        sbLeaves.Append("</select>");
        
        return sbLeaves.ToString();
    }

    [Ajax.AjaxMethod]
    public string SaveLeave(int empId, string workedDate)
    {
        // The worked date is reformatted by General.DateConversion before the data layer stores
        // it, and the data layer's string result goes back to the client.
        workedDate = General.DateConversion(workedDate);
        objEmp = new CAPEmpDAL();
        return objEmp.SaveEmployeeCompensationLeave(empId, workedDate);
    }

    /// <summary>
    /// Returns an empty string when the employee has no compensation leaves; the session is
    /// read-only for this call.
    /// </summary>
    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.Read)]
    public string FillEmployeeLeaves(int employeeId,bool allowdelete)
    {
        StringBuilder sbLeaves = new StringBuilder();
        objEmp = new CAPEmpDAL();
        var empLeaves = objEmp.GetEmployeeCompensationLeaves(employeeId);
        if (empLeaves != null && empLeaves.Rows.Count > 0)
        {
            sbLeaves.Append("<table cellpadding='2' cellspacing='0' class='popupTable'>");
            sbLeaves.Append("<tr><td colspan='2' align='left' class='profileSubHead'>Available Compensations Leaves</td></tr>");
            sbLeaves.Append("<tr class='gvHeaderStyle' align='left'><td>Date</td><td></td></tr>");
            foreach (DataRow dr in empLeaves.Rows)
            {
                sbLeaves.Append("<tr>");
                sbLeaves.Append("<td>"+dr["WorkedDate"].ToString()+"</td>");
                sbLeaves.Append("<td>");
                // A delete icon appears only when allowdelete is set and the date is not yet used.
                // Its click passes the WorkedDate text to onDeleteClick.
                if(allowdelete && !Convert.ToBoolean(dr["isused"]))
                {
                    sbLeaves.Append("<div class='deleteimage' title='delete' onclick=\"onDeleteClick('"+dr["WorkedDate"].ToString()+"')\"></div>");
                }
                sbLeaves.Append("</td>");
                sbLeaves.Append("</tr>");
            }
            sbLeaves.Append("</table>");
        }
        return sbLeaves.ToString();
    }

    [Ajax.AjaxMethod]
    public string DeleteLeave(int employeeId,string workedDate)
    {
        objEmp = new CAPEmpDAL();
        // Deletes by the worked date text the client passed, as shown in the leave table.
        return objEmp.DeleteEmployeeCompensationLeave(employeeId,workedDate);
    }

}
