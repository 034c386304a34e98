/*
 * Answers client-script calls from an assignment page, and each call returns either an HTML
 * fragment or a message string. showDesignations lists designations as checkboxes that carry the
 * designation id, with a Show Staff button. showstaff turns a set of designation values into a
 * list of employees, where each name links to showDetails for that employee's assignments. The
 * rows of that list carry the assignment id and employee code that deleteAssignments and
 * changeStatus take. saveAssignments moves the files staged in a per-user temporary folder into
 * the assignments folder, then stores the assignment for the listed employees.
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
using System.Xml.Linq;
using System.Text;
using NsCAPDAL;
using System.IO;
using Ajax;

public partial class Employee_Assignments : System.Web.UI.Page
{
    /// <summary>
    /// Each Ajax method assigns a new data-layer object here before using it, so no method relies
    /// on a value left by another.
    /// </summary>
    CAPAdminDAL objAdmin;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so the page's [AjaxMethod] members stay
        // callable from client script.
        Utility.RegisterTypeForAjax(typeof(Employee_Assignments));
        if (!IsPostBack)
        {
            // Only on first load; the null check lets the page render under a master that has no
            // MasterBody element.
            HtmlGenericControl MasterBody = ((HtmlGenericControl)Master.FindControl("MasterBody"));
            if (MasterBody != null)
            {
                MasterBody.Attributes.Add("onload", "_onBodyLoad()");
            }
        }
    }

    /// <summary>
    /// ReadWrite session access is what makes Session["UserId"] readable in this call.
    /// </summary>
    [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
    public string showDesignations()
    {
        StringBuilder objstr = new StringBuilder();
        // Without a user id in session, the method returns an empty string rather than a message.
        if (this.Session["UserId"]!=null)
        { 
            int EmpId = Convert.ToInt32(this.Session["UserId"]);
            objAdmin = new CAPAdminDAL();
            DataTable dt = objAdmin.showDesignations(EmpId);
            if (dt != null)
            {
                if(dt.Rows.Count>0)
                { 

                    // The counter starts at 1, giving row numbers and unique checkbox ids chk_1,
                    // chk_2 and so on; each checkbox's title holds its DesignationID.
                    int i = 1;
                    objstr.Append("<table id = 'tblDesignations' cellspacing='0' cellpadding='2' class='popupTable' >");
                    objstr.Append("<tr class='gvHeaderStyle'><td class = 'cellBorder'>Select</td><td class = 'cellBorder'>Sl.No</td><td class = 'cellBorder'>Designation</td></tr>");
                    foreach (DataRow dr in dt.Rows)
                    {
                        objstr.Append("<tr>");
                        objstr.Append("<td align = 'center'><input type = 'checkbox' id = 'chk_" + i + "' name = 'chk_" + i + "' title = '" + dr["DesignationID"].ToString() + " ' )/></td>");
                        objstr.Append("<td align = 'center'> " + i + "</td>");
                        objstr.Append("<td align = 'center'> " + HttpUtility.HtmlEncode(dr["Designation"].ToString()) + "</td>");
                        objstr.Append("</tr>");
                        i++;
                    }
                    objstr.Append("<tr><td colspan='3' align = 'center' ><input type = 'button' id = 'btnSave' value = 'Show Staff' class='buttonStyle' onclick = '_showStaff()' /></td><tr>");
                    objstr.Append("</table>");
                }
                else
                {
                    // An empty result and a null table produce the same message.
                    objstr.Append("<span class = 'style24'> No subordinate designations...</span>");
                }

            }
            else
            {
                objstr.Append("<span class = 'style24'> No subordinate designations...</span>");
            }
        }
        return objstr.ToString();
    }
    [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
    public string showDetails(string ecode)
    {
        objAdmin = new CAPAdminDAL();
        // Unlike showDesignations, a missing session here yields a sign-in message instead of an
        // empty string.
        if (Session["UserId"] == null)
        {
            return "<span class = 'style24'>Your session has ended. Please sign in again.</span>";
        }
        int userId = Convert.ToInt32(Session["UserId"].ToString());

        StringBuilder objstr = new StringBuilder();
        DataTable dt = objAdmin.showAssignments(ecode, userId);
        if (dt != null && dt.Rows.Count > 0)
        {
            objstr.Append("<table id = 'tblDetails' cellspacing='0' cellpadding='2' class='popupTable'>");
            objstr.Append("<tr class='gvHeaderStyle'><td ><span class = 'spanLink' onclick = 'deleteAssignment()' >Delete</span></td><td class = 'cellBorder'>Sl.No</td><td class = 'cellBorder'>Date</td><td class = 'cellBorder'>Assignment</td><td class= 'cellBorder'>Attachments</td><td class= 'cellBorder'>Status</td><td class= 'cellBorder'><span class = 'spanLink' onclick = 'changeStatus()'>Change Status</span></td></tr>");
            string[] aa = System.IO.Directory.GetFiles(System.Web.HttpContext.Current.Server.MapPath("~/Employee/Assignments"));
            int i = 1;
            foreach (DataRow dr in dt.Rows)
            {
                // ADate is parsed from its string form and shown with ToShortDateString, so the
                // format follows the server's culture.
                DateTime dt1 = Convert.ToDateTime(dr["ADate"].ToString());
                string status;
                // Only the exact value "o" shows as Open; any other value, including an empty one,
                // shows as Closed.
                if (dr["AStatus"].ToString().Equals("o"))
                { status = "Open"; }
                else
                { status = "Closed"; }

                    objstr.Append("<tr>");
                    // Each row has two checkboxes, chk2_n under the Delete header and chk3_n under
                    // Change Status; both hold the assignment id in name and the encoded employee
                    // code in title.
                    objstr.Append("<td align = 'center' ><input type = 'checkbox' id = 'chk2_" + i + "' name = ' " + dr["AID"].ToString() + "' title = '" + HttpUtility.HtmlEncode(ecode) + "'/></td>");
                    objstr.Append("<td align = 'center'>" + i + "</td><td  align = 'center'>" + dt1.ToShortDateString() + " </td><td class = 'cellBorder' align = 'center'>" + HttpUtility.HtmlEncode(dr["Assignment"].ToString()) + "</td><td class = 'cellBorder' align = 'center'>" + dr["Attachments"].ToString() + "</td><td class = 'cellBorder' align = 'center'>" + status + "</td><td class = 'cellBorder'><input type = 'checkbox' id = 'chk3_" + i + "' name = ' " + dr["AID"].ToString() + "' title = '" + HttpUtility.HtmlEncode(ecode) + "'/></td>");
                    objstr.Append("</tr>");
                    i = i + 1;

            }
            objstr.Append("</table>");
        }
        else
        {
            objstr.Append("<span class = 'style24'> No Assignments for selected employee. </span>");
        }
        return objstr.ToString();
    }
    /// <summary>
    /// No session access is requested, and none is used: the result depends only on the
    /// designations passed in.
    /// </summary>
    [AjaxMethod]
    public string showstaff( string [] desig)
    {
        objAdmin = new CAPAdminDAL();
        StringBuilder objstr = new StringBuilder();
        string desigStr = "";
        // Builds a comma list with a trailing comma, e.g. {"3","7"} becomes "3,7,"; an empty array
        // gives "".
        for (int i = 0; i < desig.Length; i++)
        { desigStr = desigStr + desig[i] + ","; }
        DataTable dt = objAdmin.showStaff(desigStr);
        if (dt != null && dt.Rows.Count>0)
        {
            objstr.Append("<table id = 'tblStaff' cellspacing='0' cellpadding='2' class='popupTable'>");
            objstr.Append("<tr class = 'gvHeaderStyle'><td>Select</td><td >Sl.No</td><td >Employee Name</td><td>Designation</td><td >Department</td></tr>");
            int sNo = 1;
            foreach (DataRow dr in dt.Rows)
            {
                objstr.Append("<tr>");
                
                // The employee code goes in the checkbox title so the selected rows can be
                // identified later.
                objstr.Append("<td  align = 'center'><input type = 'checkbox' id = 'chk1_" + sNo + "' name = 'chk_" + sNo + "'  title = '" + HttpUtility.HtmlEncode(dr["EmployeeCode"].ToString()) + "' /></td>");
                
                objstr.Append("<td  align = 'center'> " + sNo + "</td>");
                // The code is JavaScript-encoded and then HTML-encoded, because it sits in a
                // quoted script string inside a double-quoted attribute.
                objstr.Append("<td align = 'left'><span class = 'spanLink' onclick = \"_showDetails('" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(dr["EmployeeCode"].ToString())) + "')\"" );
                objstr.Append(">");
                objstr.Append(HttpUtility.HtmlEncode(dr["EmployeeName"].ToString()) + "</span></td>");
                objstr.Append("<td  align = 'left'>" + HttpUtility.HtmlEncode(dr["Designation"].ToString()) + "</td>");
                objstr.Append("<td align = 'left'>" + HttpUtility.HtmlEncode(dr["DepartmentName"].ToString()) + "</td>");
     
                objstr.Append("</tr>");
                sNo = sNo + 1;
            }
            objstr.Append("<tr><td colspan='5' align = 'center' ><input type = 'button' id = 'btnSave1' value = 'Assign' class='buttonStyle' onclick = '_Assign()' /></td><tr>");
            objstr.Append("</table>");
        }
        else
        {
            objstr.Append("<span class='style24'> No staff exist for selected designations.</span>");
        }
        return objstr.ToString();
    }
    [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
    public string saveAssignments(string txtassignment,string [] employees)
    {
        objAdmin = new CAPAdminDAL();
        string msg = "";
        string employeesList = "";
        int noOfAssignments=0;
        // Same trailing-comma list as in showstaff, e.g. {"E1","E2"} becomes "E1,E2,".
        for (int i = 0; i < employees.Length; i++)
        { employeesList = employeesList + employees[i] + ",";}
        // Nothing is saved, and "" is returned, when the table is null, has no rows, or MaxNo is
        // 0; in those cases the staged files stay in the temporary folder.
        DataTable dt = objAdmin.getmaxassignmentnumber();
        if (dt != null)
        {
            if(dt.Rows.Count!=0)
            { noOfAssignments =Convert.ToInt32( dt.Rows[0]["MaxNo"].ToString()); }
        }
        if (noOfAssignments != 0)
        {
            // Staged files live under ~/tmpAttachments/<UserId>; a missing folder is treated as
            // having no files.
            string tmpFolder = Server.MapPath("~/tmpAttachments/" + Convert.ToInt32(Session["UserId"]));
            string [] files = Directory.Exists(tmpFolder) ? Directory.GetFiles(tmpFolder) : new string[0];
            
            int k = 1;
            string serverpath = Server.MapPath("~");
            string docs = "";
            
            foreach (string s in files)
            {
                string filename = System.IO.Path.GetFileName(s);
               
                // Appends the max number and a per-call counter, e.g. the second file "plan.doc"
                // with MaxNo 12 becomes "plan.doc_12_2".
                string newFileName = filename + "_" + noOfAssignments + "_" + k;
                // Each name is prepended, so files a and b give "b_12_2,a_12_1," in reverse order
                // with a trailing comma.
                docs = newFileName +","+docs;
                string path1=Server.MapPath("~/Employee/Assignments/");
                // Moving the file empties the temporary folder; File.Move throws if the target
                // name already exists, and the exception ends the call before anything is saved.
                System.IO.File.Move(s, path1 + newFileName);
                k++;
            }
            int userId=Convert.ToInt32(Session["UserId"].ToString());
                
            // The files are already moved when this runs, and the data layer's message is returned
            // as is.
            msg = objAdmin.saveAssignments(employeesList, txtassignment ,userId, docs);
                
   
        }
        return msg;
    }
    [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
    public string deleteAssignments(string[] assignments, string ecode)
    {
        objAdmin = new CAPAdminDAL();
        string assignList = "";
        // Elements are joined with no separator and the last character is then dropped, e.g.
        // {"4,","9,"} becomes "4,9".
        for (int i = 0; i < assignments.Length; i++)
        { assignList = assignList + assignments[i]; }
        // The length check keeps Remove from getting -1 when the array is empty.
        if (assignList.Length > 0)
            assignList = assignList.Remove(assignList.Length - 1);

        // Convert.ToInt32 on a null session value gives 0 instead of throwing.
        string msg = objAdmin.deleteAssignments(assignList, ecode, Convert.ToInt32(Session["UserId"]));
        return msg;
    }
    [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
    public string changeStatus(string[] assignments, string ecode)
    {
        objAdmin = new CAPAdminDAL();
        string assignList = "";
        for (int i = 0; i < assignments.Length; i++)
        { assignList = assignList + assignments[i] +","; }
        if (assignList.Length > 0)
            assignList = assignList.Remove(assignList.Length - 1);
        string msg = objAdmin.changeStatus(assignList, ecode, Convert.ToInt32(Session["UserId"]));
        return msg;
    }
}
