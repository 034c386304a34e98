/*
 * Builds an HTML income tax statement with one printable block per employee, listing each payslip
 * month's earnings, gross and deductions, followed by a totals row. ShowSummaryReport converts
 * both dates through General.DateConversion and fetches staff payslip rows and salary line rows.
 * It derives the distinct earning ('E') and deduction ('D') heads from the salary lines once, so
 * every employee's block uses the same columns. For each payslip, amounts are looked up by
 * PayslipId and head name, and per-head sums build up in arrays that feed the totals row.
 */
using System;
using System.Globalization;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using NsCAPDAL;
using Ajax;

public partial class Employee_rpttotalsalary : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registered on every request so ShowSummaryReport stays callable from the page.
        Utility.RegisterTypeForAjax(typeof(Employee_rpttotalsalary));
    }

    [AjaxMethod()]
    public string ShowSummaryReport(int deptId,int desigId,string empCode,string fromdate,string todate,string employeetype)
    {
        StringBuilder strResult = new StringBuilder();
        CAPEmpDAL objCAPDAL = new CAPEmpDAL();
        fromdate = General.DateConversion(fromdate);
        todate = General.DateConversion(todate);
        // employeetype must be exactly one character, since char.Parse throws for an empty or
        // longer string.
        DataSet dsReport = objCAPDAL.GetSalarySummary(deptId, desigId, empCode, fromdate, todate, char.Parse(employeetype));

        // At least two tables are needed: table 0 is read per payslip (PayslipId, month, year)
        // together with the employee details, and table 1 holds the salary lines. Anything less
        // shows the database error text.
        if (dsReport != null && dsReport.Tables.Count >= 2)
        {
            DataTable dtStaff = dsReport.Tables[0];
            DataTable dtStaffSalary = dsReport.Tables[1];
            // A distinct ToTable keeps one row per HeadName and type pair, so any head paid to
            // anyone in the range gets a column in every employee's block, left blank where that
            // employee has no line.
            DataTable dtSalaryHeads = dtStaffSalary.DefaultView.ToTable(true, new string[] { "HeadName", "type" });
            strResult.Append("<div id='tblReport' style='background-color:White;width:1000px;overflow-x:scroll'>");
            // Heads whose type is neither 'E' nor 'D' land in neither list and are not shown.
            DataRow[] drEarnings = dtSalaryHeads.Select("type='E'");
            DataRow[] drDeductions = dtSalaryHeads.Select("type='D'");
            // A distinct ToTable over the employee detail columns collapses that employee's
            // several payslip rows into one, giving one statement block per employee.
            foreach (DataRow dr in dtStaff.DefaultView.ToTable(true, "EmpCode", "empname", "doj", "desig", "dob", "dept", "panno", "fathername", "accno").Rows)
            {
                // page-break-after makes each employee's statement print on its own page.
                strResult.Append("<div style='page-break-after:always'>");
                strResult.Append("<table width='95%' cellpadding='2' cellspacing='0' class='reportTable'>");
                // The heading uses each converted date with its first three characters dropped.
                strResult.Append("<tr><td>" + General.ReportHead("INCOME TAX STATEMENT FOR THE YEAR " + fromdate.Substring(3) + " to " + todate.Substring(3)) + "</td></tr>");
                strResult.Append("<tr><td valign='top'>");
                strResult.Append("<table width='100%' cellpadding='2' cellspacing='0' class='reportData2'>");

                strResult.Append("<tr>");
                strResult.Append("<td style='width:15%' align='left'>Name of Employee</td>");
                strResult.Append("<td style='width:1%'>:</td>");
                strResult.Append("<td style='width:45%' align='left'>" + HttpUtility.HtmlEncode(dr["empname"].ToString()) + "</td>");
                strResult.Append("<td style='width:15%' align='left'>Date of Joining</td>");
                strResult.Append("<td style='width:1%'>:</td>");
                strResult.Append("<td align='left'>" + dr["doj"].ToString() + "</td>");
                strResult.Append("</tr>");
                strResult.Append("<tr>");
                strResult.Append("<td align='left'>Designation</td>");
                strResult.Append("<td>:</td>");
                strResult.Append("<td align='left'>" + dr["desig"].ToString() + "</td>");
                strResult.Append("<td align='left'>Date of Birth</td>");
                strResult.Append("<td>:</td>");
                strResult.Append("<td align='left'>" + dr["dob"].ToString() + "</td>");
                strResult.Append("</tr>");
                strResult.Append("<tr>");
                strResult.Append("<td align='left'>Department</td>");
                strResult.Append("<td>:</td>");
                strResult.Append("<td align='left'>" + dr["dept"].ToString() + "</td>");
                strResult.Append("<td align='left'>PAN Number</td>");
                strResult.Append("<td>:</td>");
                strResult.Append("<td align='left'>" + dr["panno"].ToString() + "</td>");
                strResult.Append("</tr>");
                strResult.Append("<tr>");
                strResult.Append("<td align='left'>Father Name</td>");
                strResult.Append("<td>:</td>");
                strResult.Append("<td align='left'>" + dr["fathername"].ToString() + "</td>");
                strResult.Append("<td align='left'>Bank A/C No</td>");
                strResult.Append("<td>:</td>");
                strResult.Append("<td align='left'>" + dr["accno"].ToString() + "</td>");
                strResult.Append("</tr>");
                strResult.Append("</table>");
                strResult.Append("</td></tr>");
                strResult.Append("<tr><td valign='top'>");
                strResult.Append("<table width='100%' cellpadding='4' cellspacing='0'>");
                strResult.Append("<tr class='reportHeading2WithBackground'>");
                strResult.Append("<td class='headcellBorder' align='center'>Sl.No</td>");
                strResult.Append("<td class='headcellBorder' align='center'>Month</td>");

                foreach (DataRow drE in drEarnings)
                {
                    strResult.Append("<td class='headcellBorder' align='center'>" + drE["HeadName"].ToString() + "</td>");
                }
                strResult.Append("<td class='headcellBorder' align='center'>Gross</td>");
                foreach (DataRow drD in drDeductions)
                {
                    strResult.Append("<td class='headcellBorder' align='center'>" + drD["HeadName"].ToString() + "</td>");
                }
                strResult.Append("</tr>");

                // A new DateTimeFormatInfo is culture-invariant, so GetMonthName gives English
                // names; for example, 4 becomes April.
                DateTimeFormatInfo mnthInfo = new DateTimeFormatInfo();

                // Per-head running totals over this employee's months, indexed in the order of
                // drEarnings and drDeductions; they are created fresh for each employee so totals
                // never mix.
                double[] dEarnings = new double[drEarnings.Length];
                double[] dDeductions = new double[drDeductions.Length];

                // Single quotes in the code are doubled for the filter expression. Rows are sorted
                // by PayslipYear then PayslipMonth, so a range that crosses a year end lists
                // months in calendar order.
                DataRow[] drPayslipMonth = dtStaff.Select("EmpCode='" + dr["EmpCode"].ToString().Replace("'", "''") + "'", "PayslipYear, PayslipMonth");
                int iMonth = 0;
                double dAmount = 0;
                int iIndex = 0;
                foreach (DataRow drPms in drPayslipMonth)
                {
                    iIndex += 1;
                    iMonth = Convert.ToInt16(drPms["PayslipMonth"]);
                    strResult.Append("<tr><td class='cellBorder'>" + iIndex + "</td>");
                    strResult.Append("<td class='cellBorder'>" + mnthInfo.GetMonthName(iMonth) + "</td>");
                    dAmount = 0;
                    // iMonth holds the month only long enough to print its name; it is then reset
                    // and reused as the head position into dEarnings and dDeductions.
                    iMonth = 0;
                    foreach (DataRow drE in drEarnings)
                    {
                        // Only the first matching line for this payslip and head is shown; a
                        // missing line leaves the cell blank and adds nothing to any sum.
                        DataRow[] drS = dtStaffSalary.Select("PayslipId=" + drPms["PayslipId"].ToString() + " And HeadName='" + drE["HeadName"].ToString().Replace("'", "''") + "'");
                        strResult.Append("<td class='cellBorder' align='right'>&nbsp;");
                        if (drS.Length > 0)
                        {
                            double damt = Convert.ToDouble(drS[0]["Amount"]);
                            strResult.Append(string.Format("{0:0.00}", drS[0]["Amount"]));
                            // dAmount sums this month's earnings for the Gross cell; deductions
                            // are never added to it.
                            dAmount = dAmount + damt;
                            dEarnings[iMonth] = dEarnings[iMonth] + damt;
                        }
                        iMonth = iMonth + 1;
                        strResult.Append("</td>");
                    }
                    // The '#.00' format prints 1234.5 as 1234.50 and 0 as .00.
                    strResult.Append("<td align='right' class='cellBorder'>" + dAmount.ToString("#.00") + "</td>");
                    iMonth = 0;
                    foreach (DataRow drD in drDeductions)
                    {
                        DataRow[] drS = dtStaffSalary.Select("PayslipId=" + drPms["PayslipId"].ToString() + " And HeadName='" + drD["HeadName"].ToString().Replace("'", "''") + "'");
                        strResult.Append("<td class='cellBorder' align='right'>&nbsp;");
                        if (drS.Length > 0)
                        {
                            double damt = Convert.ToDouble(drS[0]["Amount"]);
                            strResult.Append(string.Format("{0:0.00}", drS[0]["Amount"]));
                            dDeductions[iMonth] = dDeductions[iMonth] + damt;
                        }
                        iMonth = iMonth + 1;
                        strResult.Append("</td>");
                        
                    }
                    strResult.Append("</tr>");
                }
                // The totals row holds each earning head's sum, then their combined total as
                // Gross, then each deduction head's sum; for example, head sums of 1000 and 200
                // give a Gross of 1200.00.
                dAmount = 0;
                strResult.Append("<tr class='reportHeading2WithBackground'><td align='right' colspan='2'>Total</td>");
                iMonth = 0;
                for (; iMonth < dEarnings.Length; iMonth++)
                {
                    strResult.Append("<td align='right' class='cellBorder'>" + dEarnings[iMonth].ToString("#.00") + "</td>");
                    dAmount = dAmount + dEarnings[iMonth];
                }
                strResult.Append("<td align='right' class='cellBorder'>" + dAmount.ToString("#.00") + "</td>");
                iMonth = 0;
                for (; iMonth < dDeductions.Length; iMonth++)
                {
                    strResult.Append("<td align='right' class='cellBorder'>" + dDeductions[iMonth].ToString("#.00") + "</td>");
                }
                strResult.Append("</tr>");
                strResult.Append("</table>");
                strResult.Append("</td></tr>");
                strResult.Append("</table>");
                strResult.Append("</div><br/>");
            }
            strResult.Append("</div>");
            strResult.Append("<br/>");
            // The utility buttons are appended once, after all employee blocks, wired to
            // onCancelClick().
            strResult.Append(General.AppendUtilityButtons(true, "onCancelClick()"));
        }
        else
        {
            strResult.Append("<span class='style24'>Sorry, database error !</span>");
        }

        return strResult.ToString();
    }
}
