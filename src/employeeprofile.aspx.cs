/*
 * Builds a full employee profile report as one HTML string for client script. Page_Load registers
 * the page with the Ajax library so ShowEmployeeProfile can be called from the browser. On first
 * load it also sets the master body's onload to call onBodyLoad with an employee code and the
 * session level id. ShowEmployeeProfile reads a multi-table employee DataSet, a separate
 * book-issue query and HTML fragments from General. It appends sections in a fixed order:
 * personal, graduation, PG, other qualifications, experience, family, leave, salary, performance
 * and library.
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
using NsCAPDAL;
using Ajax;

public partial class Employee_employeeprofile : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    #region User Defined Variables

    /// <summary>
    /// Assigned at the start of each ShowEmployeeProfile call and reused later in that call for the
    /// book-issue query.
    /// </summary>
    CAPEmpDAL objEmp;

    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so the page's AjaxMethod members stay
        // callable from the browser's script.
        Utility.RegisterTypeForAjax(typeof(Employee_employeeprofile));
        if (!IsPostBack)
        {
            // The onload hook goes on the master page's MasterBody element; if the master has no
            // such control, no handler is added.
            HtmlGenericControl ctrlMasterBody = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (ctrlMasterBody != null)
            {
                // With an ecode query value, that code is used and a third argument, true, is
                // passed. Otherwise the signed-in employee's code from session is used. Both
                // branches need LevelId in session, and the second also needs EmpCode, because
                // calling ToString on a missing entry throws.
                if (Request.QueryString["ecode"] != null)
                {
                    // The query value is encoded for a JavaScript string because it sits inside
                    // single quotes in the onload script. For example, ecode E01 with LevelId 3
                    // yields onBodyLoad('E01',3,true).
                    ctrlMasterBody.Attributes.Add("onload", "onBodyLoad('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["ecode"]) + "'," + Session["LevelId"].ToString() + ",true)");
                }
                else
                {
                    ctrlMasterBody.Attributes.Add("onload", "onBodyLoad('" + Session["EmpCode"].ToString() + "'," + Session["LevelId"].ToString() + ")");
                }
            }
        }
    }

    /// <summary>
    /// Returns the whole profile as HTML, or a short span message instead. 'Invalid employee code'
    /// means the first table has no rows, and 'Sorry, database error' means the DataSet is null.
    /// Tables are read by position, so the DataSet must hold at least seven tables in the order
    /// used below; a missing index throws IndexOutOfRangeException.
    /// </summary>
    [AjaxMethod()]
    public string ShowEmployeeProfile(string empCode)
    {
        StringBuilder sb = new StringBuilder();
        objEmp = new CAPEmpDAL();
        DataSet dsEmp = objEmp.GetEmployeeDetails(empCode);
        // A null DataSet is the only case reported as a database error; an exception from the DAL
        // is not caught here and reaches the caller.
        if (dsEmp != null)
        {
            DataTable dt = dsEmp.Tables[0];
            if (dt.Rows.Count > 0)
            {
                // Tables 1 to 6 hold degree, PG, other qualification, experience,
                // appointment/religion and family rows. Only the first row of tables 0, 1 and 5 is
                // used.
                DataTable dtDegree = dsEmp.Tables[1];
                DataTable dtPG = dsEmp.Tables[2];
                DataTable dtQ = dsEmp.Tables[3];
                DataTable dtExp = dsEmp.Tables[4];
                DataTable dt1 = dsEmp.Tables[5];
                DataTable dtFamily = dsEmp.Tables[6];
                // The whole report sits in div tblReport, which is closed near the end, just
                // before the utility buttons.
                sb.Append("<div id='tblReport' style='background-color:White'>");
                DataRow dr = dt.Rows[0];
                // dr1 keeps the main employee row because dr is pointed at table 5 and then the
                // degree table, while the SSC and inter fields later still come from the main row.
                DataRow dr1 = dr;
                General ge = new General();
                // Convert.ToInt32 throws if employeeid is DBNull. The id feeds the leave history
                // and performance sections further down.
                int EmployeeId = Convert.ToInt32(dr["employeeid"]);
                sb.Append("<h1>PERSONAL DETAILS</h1>");
                sb.Append("<div id='divpersonaldetails'>");
                sb.Append("<table width='95%' cellspacing='0' cellpadding='3' class='reportData' border='1' style='border-collapse:collapse;border-color:Black'>");
                // The photo path comes from General using both the code and the numeric id, and
                // the image is drawn at a fixed 100 by 100.
                sb.Append("<tr><td colspan='4' align='center'><img src='" + ge.RetunEmployeePhotoPath(empCode, dr["employeeid"].ToString()) + "' width='100' height='100'/></td></tr>");

                sb.Append("<tr class='reportData1'>");
                sb.Append("<td style='width:20%' align='right' class='reportHeading2'>Emp.Code:</td><td align='left' style='width:27%'>" + empCode + "</td>");
                sb.Append("<td style='width:20%' align='right' class='reportHeading2'>Emp.Name:</td><td align='left'>" + HttpUtility.HtmlEncode(dr["EmployeeName"].ToString()) + "</td>");
                sb.Append("</tr>");

                sb.Append("<tr>");
                sb.Append("<td align='right' class='reportHeading2'>Designation:</td><td align='left'>" + HttpUtility.HtmlEncode(dr["Designation"].ToString()) + "</td>");
                sb.Append("<td align='right' class='reportHeading2'>Department:</td><td align='left'>" + dr["DepartmentName"].ToString() + "</td>");
                sb.Append("</tr>");

                sb.Append("<tr>");
                // Any Gender value other than F, including empty or DBNull, shows Male. Likewise,
                // only MartialStatus Y shows Yes below, and anything else shows No.
                sb.Append("<td align='right' class='reportHeading2'>Gender</td><td align='left'>" + (dr["Gender"].ToString() == "F" ? "Female" : "Male") + "</td>");
                sb.Append("<td align='right' class='reportHeading2'>Short Name:</td><td align='left'>" + dr["ShortName"].ToString() + "</td>");
                sb.Append("</tr>");

                sb.Append("<tr>");
                // Values print through ToString as the DAL returned them, so a DBNull field shows
                // as an empty cell rather than failing.
                sb.Append("<td align='right' class='reportHeading2'>Date of Birth:</td><td align='left'>" + dr["DOB"].ToString() + "</td>");                
                sb.Append("<td align='right' class='reportHeading2'>Join Date:</td><td align='left'>" + dr["DOJ"].ToString() + "</td>");
                sb.Append("</tr>");

                sb.Append("<tr>");
                sb.Append("<td align='right' class='reportHeading2'>Address:</td><td align='left' colspan='3'>" + dr["CorrespondenceAddress"].ToString() + "</td>");
                sb.Append("</tr>");
                
                sb.Append("<tr>");
                sb.Append("<td align='right' class='reportHeading2'>Martial Status:</td><td align='left'>" + (dr["MartialStatus"].ToString() == "Y" ? "Yes" : "No") + "</td>");
                sb.Append("<td align='right' class='reportHeading2'>Anniversary  Day:</td><td align='left'>" + dr["DOM"].ToString() + "</td>");
                sb.Append("</tr>");

                sb.Append("<tr>");
                sb.Append("<td align='right' class='reportHeading2'>Landline No.:</td><td align='left'>" + dr["LandLinePhone"].ToString() + "</td>");
                sb.Append("<td align='right' class='reportHeading2'>Mobile.No:</td><td align='left'>" + dr["CellPhone"].ToString() + "</td>");
                sb.Append("</tr>");

                sb.Append("<tr>");
                sb.Append("<td align='right' class='reportHeading2'>Bank A/C No.:</td><td align='left'>" + dr["AccountNo"].ToString() + "</td>");
                sb.Append("<td align='right' class='reportHeading2'>Bank Name:</td><td align='left'>" + dr["BankName"].ToString() + "</td>");
                sb.Append("</tr>");

                sb.Append("<tr>");
                sb.Append("<td align='right' class='reportHeading2'>IFSC Code:</td><td align='left'>" + dr["IFSCCode"].ToString() + "</td>");
                sb.Append("<td align='right' class='reportHeading2'>RTGS.No:</td><td align='left'>" + dr["RTGSNO"].ToString() + "</td>");
                sb.Append("</tr>");

                sb.Append("<tr>");
                sb.Append("<td align='right' class='reportHeading2'>P.F No.:</td><td align='left'>" + dr["PFNo"].ToString() + "</td>");
                sb.Append("<td align='right' class='reportHeading2'>PAN No:</td><td align='left'>" + dr["PAN"].ToString() + "</td>");
                sb.Append("</tr>");

                sb.Append("<tr>");
                sb.Append("<td align='right' class='reportHeading2'>Adhar Card:</td><td align='left' colspan='3'>" + dr["Adharcardno"].ToString() + "</td>");
                sb.Append("</tr>");

                // Email is read before dr is pointed at table 5, so both branches below can still
                // show it from the main row.
                string Email = dr["EMailID"].ToString();

                // When table 5 has no rows, the same labels are written with a dash in each value
                // cell so the table keeps its shape; Email is still shown.
                if (dt1.Rows.Count > 0)
                {
                    dr = dt1.Rows[0];
                    sb.Append("<tr>");
                    sb.Append("<td align='right' class='reportHeading2'>Religion:</td><td align='left'>" + dr["Religion"].ToString() + "</td>");
                    sb.Append("<td align='right' class='reportHeading2'>Category:</td><td align='left'>" + dr["Category"].ToString() + "</td>");
                    sb.Append("</tr>");

                    sb.Append("<tr>");
                    sb.Append("<td align='right' class='reportHeading2'>Appointment:</td><td align='left'>" + dr["Appointment"].ToString() + "</td>");
                    sb.Append("<td align='right' class='reportHeading2'>Appointment Type:</td><td align='left'>" + dr["AppointmentType"].ToString() + "</td>");
                    sb.Append("</tr>");

                    sb.Append("<tr>");
                    sb.Append("<td align='right' class='reportHeading2'>Faculty Type:</td><td align='left'>" + dr["FacultyType"].ToString() + "</td>");
                    sb.Append("<td align='right' class='reportHeading2'>Payscale :</td><td align='left'>" + dr["Payscale"].ToString() + "</td>");
                    sb.Append("</tr>");

                    sb.Append("<tr>");
                    sb.Append("<td align='right' class='reportHeading2'>Salary Mode:</td><td align='left' >" + dr["SalaryMode"].ToString() + "</td>");
                    sb.Append("<td align='right' class='reportHeading2'>Email:</td><td align='left'>" + Email + "</td>");
                    sb.Append("</tr>");
                }
                else
                {
                    sb.Append("<tr>");
                    sb.Append("<td align='right' class='reportHeading2'>Religion:</td><td align='left'>-</td>");
                    sb.Append("<td align='right' class='reportHeading2'>Category:</td><td align='left'>-</td>");
                    sb.Append("</tr>");

                    sb.Append("<tr>");
                    sb.Append("<td align='right' class='reportHeading2'>Appointment:</td><td align='left'>-</td>");
                    sb.Append("<td align='right' class='reportHeading2'>Appointment Type:</td><td align='left'>-</td>");
                    sb.Append("</tr>");

                    sb.Append("<tr>");
                    sb.Append("<td align='right' class='reportHeading2'>Faculty Type:</td><td align='left'>-</td>");
                    sb.Append("<td align='right' class='reportHeading2'>Payscale :</td><td align='left'>-</td>");
                    sb.Append("</tr>");

                    sb.Append("<tr>");
                    sb.Append("<td align='right' class='reportHeading2'>Salary Mode:</td><td align='left'>-</td>");
                    sb.Append("<td align='right' class='reportHeading2'>Email:</td><td align='left'>" + Email + "</td>");
                    sb.Append("</tr>");
                }

                // These rows read dr1, the main employee row, because dr now refers to the table 5
                // row or is unchanged depending on the branch above.
                sb.Append("<tr>");
                sb.Append("<td align='right' class='reportHeading2'>SSC Board:</td>");
                sb.Append("<td align='left'>" + dr1["sscboard"].ToString() + "</td>");
                sb.Append("<td align='right' class='reportHeading2'>SSC Passed,  %:</td>");
                sb.Append("<td align='left'>" + dr1["sscyop"].ToString() + ", " + dr1["sscpercent"].ToString() + "</td>");
                sb.Append("</tr>");

                sb.Append("<tr>");
                sb.Append("<td align='right' class='reportHeading2'>Inter Board Board:</td><td align='left'>" + dr1["interboard"].ToString() + "</td>");
                sb.Append("<td align='right' class='reportHeading2'>Inter Passed, %:</td><td align='left'>" + dr1["interyop"].ToString() + ", " + dr1["interpercent"].ToString() + "</td>");
                sb.Append("</tr>");

                sb.Append("</table>");
                sb.Append("</div>");

                sb.Append("<h1>GRADUATION DETAILS</h1>");
                sb.Append("<div>");
                sb.Append("<table width='95%' cellspacing='0' cellpadding='3' class='reportData' border='1' style='border-collapse:collapse;border-color:Black'>");

                // Only the first degree row is shown and any further rows are ignored. An empty
                // degree table gives dash placeholders instead.
                if (dtDegree.Rows.Count > 0)
                {
                    dr = dtDegree.Rows[0];
                    sb.Append("<tr>");
                    sb.Append("<td align='right' class='reportHeading2'>Qualification:</td><td align='left'>" + dr["DegreeQualification"].ToString() + "</td>");
                    sb.Append("<td align='right' class='reportHeading2'>Area:</td><td align='left'>" + dr["Branch"].ToString() + "</td>");
                    sb.Append("</tr>");

                    sb.Append("<tr>");
                    sb.Append("<td align='right' class='reportHeading2'>Year of Pass:</td><td align='left'>" + dr["YOP"].ToString() + "</td>");
                    sb.Append("<td align='right' class='reportHeading2'>% Marks:</td><td align='left'>" + dr["Percentage"].ToString() + "</td>");
                    sb.Append("</tr>");
                }
                else
                {
                    sb.Append("<tr>");
                    sb.Append("<td align='right' class='reportHeading2'>Qualification:</td><td align='left'>-</td>");
                    sb.Append("<td align='right' class='reportHeading2'>Area:</td><td align='left'>-</td>");
                    sb.Append("</tr>");

                    sb.Append("<tr>");
                    sb.Append("<td align='right' class='reportHeading2'>Year of Pass:</td><td align='left'>-</td>");
                    sb.Append("<td align='right' class='reportHeading2'>% Marks:</td><td align='left'>-</td>");
                    sb.Append("</tr>");
                }

                sb.Append("</table>");
                sb.Append("</div>");

                sb.Append("<h1>PG DETAILS</h1>");
                sb.Append("<div>");
                sb.Append("<table width='95%' cellspacing='0' cellpadding='3' class='reportData' border='1' style='border-collapse:collapse;border-color:Black'>");
                // The PG header row is written even when there are no PG rows. The later list
                // sections instead write nothing inside their outer table when empty.
                sb.Append("<tr class='reportHeading2' align='left'><td>Sl.No</td><td>Qualification</td><td>Specialization</td><td>Year Of Pass</td><td>%</td><td>Grade</td></tr>");
                // Each PG row prints its stored SlNo, so numbering follows the data rather than a
                // counter.
                foreach (DataRow dr3 in dtPG.Rows)
                {
                    sb.Append("<tr align='left'>");
                    sb.Append("<td>" + dr3["SlNo"].ToString() + "</td>");
                    sb.Append("<td>" + dr3["Qualification"].ToString() + "</td>");
                    sb.Append("<td>" + dr3["Specialisation"].ToString() + "</td>");
                    sb.Append("<td>" + dr3["YOP"].ToString() + "</td>");
                    sb.Append("<td>" + dr3["Percentage"].ToString() + "</td>");
                    sb.Append("<td>" + dr3["Grade"].ToString() + "</td>");
                    sb.Append("</tr>");
                }
                sb.Append("</table>");
                sb.Append("</div>");

                sb.Append("<h1>OTHER QUALIFICATION DETAILS</h1>");
                sb.Append("<div>");
                sb.Append("<table width='95%' cellspacing='0' cellpadding='3' class='reportData' border='1' style='border-collapse:collapse;border-color:Black'>");
                // Other qualifications go in a nested table inside one full-width cell. With no
                // rows, the outer table stays empty under its heading.
                if (dtQ.Rows.Count > 0)
                {
                    sb.Append("<tr><td colspan='4'>");
                    sb.Append("<table width='90%' cellspacing='0' border='1' cellpadding='2'>");
                    sb.Append("<tr class='reportHeading2' align='left'><td>Sl.No</td><td>Qualification</td><td>Specialization</td><td>Year Of Pass</td><td>%</td><td>Grade</td></tr>");
                    foreach (DataRow drQ in dtQ.Rows)
                    {
                        sb.Append("<tr align='left'>");
                        sb.Append("<td>" + drQ["SlNo"].ToString() + "</td>");
                        sb.Append("<td>" + drQ["Qualification"].ToString() + "</td>");
                        sb.Append("<td>" + drQ["Specialisation"].ToString() + "</td>");
                        sb.Append("<td>" + drQ["YOP"].ToString() + "</td>");
                        sb.Append("<td>" + drQ["Percentage"].ToString() + "</td>");
                        sb.Append("<td>" + drQ["Grade"].ToString() + "</td>");
                        sb.Append("</tr>");
                    }
                    sb.Append("</table>");
                    sb.Append("</td></tr>");
                }
                sb.Append("</table>");
                sb.Append("</div>");

                sb.Append("<h1>EXPERIENCE DETAILS</h1>");
                sb.Append("<div>");
                sb.Append("<table width='95%' cellspacing='0' cellpadding='3' class='reportData' border='1' style='border-collapse:collapse;border-color:Black'>");

                if (dtExp.Rows.Count > 0)
                {
                    sb.Append("<tr><td colspan='4'>");
                    sb.Append("<table width='100%' cellspacing='0' cellpadding='2'>");
                    sb.Append("<tr class='lightgreen_1'>");
                    sb.Append("<td style='width:10px'>Sl.No</td>");
                    sb.Append("<td  align='left' >Institute</td>");
                    sb.Append("<td  align='left' >Designation</td>");
                    sb.Append("<td  align='center'>From</td>");
                    sb.Append("<td  align='center'>To</td>");
                    sb.Append("<td  align='center'>Teaching</td>");
                    sb.Append("<td  align='center'>Research</td>");
                    sb.Append("<td  align='left'>Salary</td>");
                    sb.Append("<td  align='left'>Pay Scale</td>");
                    sb.Append("</tr>");
                    // Parallel arrays sized to the row count collect teaching and research figures
                    // at index i. A DBNull value leaves that slot at its default 0.
                    decimal[] tExp = new decimal[dtExp.Rows.Count];
                    decimal[] rExp = new decimal[dtExp.Rows.Count];
                    int i = 0;
                    foreach (DataRow dr2 in dtExp.Rows)
                    {
                        sb.Append("<tr>");
                        sb.Append("<td  align='left' class='cellBorder'>" + dr2["serialno"].ToString() + "</td>");
                        sb.Append("<td align='left' class='cellBorder'>" + dr2["remarks"].ToString() + "</td>");
                        sb.Append("<td align='left' class='cellBorder'>" + dr2["designation"].ToString() + "</td>");
                        sb.Append("<td align='center' class='cellBorder'>" + dr2["periodfrom"].ToString() + "</td>");
                        sb.Append("<td align='center' class='cellBorder'>" + dr2["periodto"].ToString() + "</td>");
                        sb.Append("<td align='center' class='cellBorder'>" + dr2["teachingexperience"].ToString() + "</td>");
                        sb.Append("<td align='center' class='cellBorder'>" + dr2["researchexperience"].ToString() + "</td>");
                        sb.Append("<td align='left' class='cellBorder'>" + dr2["salary"].ToString() + "</td>");
                        sb.Append("<td align='left' class='cellBorder'>" + dr2["payscale"].ToString() + "</td>");
                        sb.Append("</tr>");
                        // The DBNull check must come first because Convert.ToDecimal on DBNull
                        // throws InvalidCastException.
                        if(dr2["teachingexperience"]!=DBNull.Value)
                            tExp[i] = Convert.ToDecimal(dr2["teachingexperience"]);
                        if (dr2["researchexperience"] != DBNull.Value)
                            rExp[i] = Convert.ToDecimal(dr2["researchexperience"]);
                        i++;
                    }
                    // Each array goes to General.CalculateYearsAndMonths, and the returned strings
                    // are printed as they are under the Teaching and Research columns.
                    string tYrsMths = General.CalculateYearsAndMonths(tExp);
                    string rYrsMths = General.CalculateYearsAndMonths(rExp);
                    sb.Append("<tr>");
                    // The label cell spans the five columns before Teaching and two rows, and the
                    // trailing cell spans two rows as well. This leaves the second totals row
                    // holding only the combined cell under Teaching and Research.
                    sb.Append("<td colspan='5' class='cellBorder' align='right' rowspan='2'><b>Total Experience</b></td>");
                    sb.Append("<td class='cellBorder' align='right'><b>" + tYrsMths + "</b></td>");
                    sb.Append("<td class='cellBorder' align='right'><b>" + rYrsMths + "</b></td>");
                    sb.Append("<td colspan='5' class='cellBorder' align='right' rowspan='2'>&nbsp;</td>");
                    sb.Append("</tr>");
                    sb.Append("<tr>");
                    // An empty result is replaced with 0 because decimal.Parse throws on empty
                    // text; a non-numeric result would still throw. The two parsed totals are then
                    // passed back to CalculateYearsAndMonths to give one combined figure spanning
                    // both columns.
                    tYrsMths = tYrsMths == "" ? "0" : tYrsMths;
                    rYrsMths = rYrsMths == "" ? "0" : rYrsMths;
                    sb.Append("<td class='cellBorder' colspan='2' align='center'><b>" + General.CalculateYearsAndMonths(new decimal[] { decimal.Parse(tYrsMths), decimal.Parse(rYrsMths) }) + "</b></td>");
                    sb.Append("</tr>");


                    sb.Append("</table>");
                    sb.Append("</td></tr>");
                }
                sb.Append("</table>");
                sb.Append("</div>");

                sb.Append("<h1>FAMILY DETAILS</h1>");
                sb.Append("<div>");
                sb.Append("<table width='95%' cellspacing='0' cellpadding='3' class='reportData' border='1' style='border-collapse:collapse;border-color:Black'>");

                // Family members appear in the order the DAL returned them, each with its stored
                // serial number, nested inside one full-width cell.
                if (dtFamily.Rows.Count > 0)
                {
                    sb.Append("<tr><td colspan='4'>");
                    sb.Append("<table width='100%' cellspacing='0' cellpadding='2'>");
                    sb.Append("<tr class='lightgreen_1'>");
                    sb.Append("<td style='width:10px'>Sl.No</td>");
                    sb.Append("<td  align='left' >Member</td>");
                    sb.Append("<td  align='left' >Relation</td>");
                    sb.Append("<td  align='center'>Age</td>");
                    sb.Append("<td  align='center'>Aadhar</td>");
                    sb.Append("<td  align='center'>Date Of<br/>Birth</td>");
                    sb.Append("<td  align='center'>Insurance Name</td>");
                    sb.Append("<td  align='left'>Insurance.No</td>");
                    sb.Append("</tr>");
                    foreach (DataRow dr2 in dtFamily.Rows)
                    {
                        sb.Append("<tr>");
                        sb.Append("<td  align='left' class='cellBorder'>" + dr2["serialno"].ToString() + "</td>");
                        sb.Append("<td align='left' class='cellBorder'>" + dr2["membername"].ToString() + "</td>");
                        sb.Append("<td align='left' class='cellBorder'>" + dr2["relationname"].ToString() + "</td>");
                        sb.Append("<td align='center' class='cellBorder'>" + dr2["age"].ToString() + "</td>");
                        sb.Append("<td align='center' class='cellBorder'>" + dr2["aadhar"].ToString() + "</td>");
                        sb.Append("<td align='center' class='cellBorder'>" + dr2["dob"].ToString() + "</td>");
                        sb.Append("<td align='center' class='cellBorder'>" + dr2["insurancename"].ToString() + "</td>");
                        sb.Append("<td align='left' class='cellBorder'>" + dr2["insuranceno"].ToString() + "</td>");
                        sb.Append("</tr>");
                    }
                    sb.Append("</table>");
                    sb.Append("</td></tr>");
                }
                sb.Append("</table>");
                sb.Append("</div>");

                sb.Append("<h1>LEAVE HISTORY</h1>");
                sb.Append("<div>");
                sb.Append("<table width='95%' cellspacing='0' cellpadding='3' class='reportData' border='1' style='border-collapse:collapse;border-color:Black'>");
                sb.Append("<tr><td colspan='4'>");
                // The leave, salary and performance sections embed HTML built by General, each
                // inside a single full-width cell of its own outer table.
                sb.Append(ge.ShowEmployeeLeaveHistory(EmployeeId, false));
                sb.Append("</td></tr>");
                sb.Append("</table>");
                sb.Append("</div>");

                sb.Append("<h1>SALARY SUMMARY</h1>");
                sb.Append("<div>");
                sb.Append("<table width='95%' cellspacing='0' cellpadding='3' class='reportData' border='1' style='border-collapse:collapse;border-color:Black'>");
                // The salary fragment sits in a fixed 1000px div with horizontal scrolling, so a
                // wide table scrolls instead of stretching the report.
                sb.Append("<tr><td colspan='4'><div style='width:1000px;overflow-x:scroll'>");
                sb.Append(ge.ShowSalarySummary(0,0,empCode,"","",false));
                sb.Append("</div></td></tr>");
                sb.Append("</table>");
                sb.Append("</div>");

                sb.Append("<h1>PERFORMANCE</h1>");
                sb.Append("<div>");
                sb.Append("<table width='95%' cellspacing='0' cellpadding='3' class='reportData' border='1' style='border-collapse:collapse;border-color:Black'>");
                sb.Append("<tr><td colspan='4'>");
                sb.Append(ge.ShowFacultyPerformance(EmployeeId,false));
                sb.Append("</td></tr>");
                sb.Append("</table>");
                sb.Append("</div>");

                sb.Append("<h1>LIBRARY BOOKS</h1>");
                sb.Append("<div>");
                sb.Append("<table width='95%' cellspacing='0' cellpadding='3' class='reportData' border='1' style='border-collapse:collapse;border-color:Black'>");
                // Book issues come from a separate query whose second table holds the issued
                // books. Only that table is null-checked, not the DataSet.
                dt = objEmp.GetStaffBookIssues(empCode).Tables[1];
                if (dt != null && dt.Rows.Count > 0)
                {
                    sb.Append("<tr><td colspan='4' valign='top'>");
                    sb.Append("<table width='100%' cellpadding='2' cellspacing='0'>");
                    sb.Append("<tr>");
                    sb.Append("<td class='headcellBorder' align='center'>Sl.No</td>");
                    sb.Append("<td class='headcellBorder' align='left'>Acc.No</td>");
                    sb.Append("<td class='headcellBorder' align='left'>Title</td>");
                    sb.Append("<td class='headcellBorder' align='left'>Author</td>");
                    sb.Append("<td class='headcellBorder' align='center'>Issue Date</td>");
                    sb.Append("<td class='headcellBorder' align='center'>Due Date</td>");
                    sb.Append("</tr>");

                    // Serial numbers here come from a counter starting at 1 rather than from the
                    // data; for example, three issues show 1, 2 and 3.
                    int i = 1;
                    foreach (DataRow dr3 in dt.Rows)
                    {
                        sb.Append("<tr>");
                        sb.Append("<td class='cellBorder' align='center'>" + i + "</td>");
                        sb.Append("<td class='cellBorder' align='left'>" + dr3["accno"].ToString() + "</td>");
                        sb.Append("<td class='cellBorder' align='left'>" + dr3["title"].ToString() + "</td>");
                        sb.Append("<td class='cellBorder' align='left'>" + dr3["authorname"].ToString() + "</td>");
                        sb.Append("<td class='cellBorder' align='center'>" + dr3["issuedate"].ToString() + "</td>");
                        sb.Append("<td class='cellBorder' align='center'>" + dr3["duedate"].ToString() + "</td>");
                        sb.Append("</tr>");
                        i++;
                    }
                    sb.Append("</table>");
                    sb.Append("</td></tr>");
                }
                sb.Append("</table>");
                sb.Append("</div>");
                // This closing div ends tblReport, so the utility buttons appended next sit
                // outside the report block.
                sb.Append("</div>");
                sb.Append("<br/>" + General.AppendUtilityButtons(true, ""));
            }
            else
            {
                // Reached when the first table comes back with no rows for empCode.
                sb.Append("<span class='style24'>Invalid employee code</span>");
            }
        }
        else
            sb.Append("<span class='style24'>Sorry, database error</span>");
        // Every path above appends into sb, whether the full report or an error span, so this
        // single return covers all outcomes.
        return sb.ToString();
    }
}
