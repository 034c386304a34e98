using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;

/// <summary>Helpers that several pages share.</summary>
public class General
{
    /// <summary>"anita rao" → "Anita Rao".</summary>
    public static string ToProperCase(string s)
    {
        return CultureInfo.InvariantCulture.TextInfo.ToTitleCase((s ?? "").Trim().ToLowerInvariant());
    }

    /// <summary>"dd/MM/yyyy" → "dd-MMM-yyyy".</summary>
    public static string DateConversion(string date)
    {
        return DateTime.ParseExact(date.Trim(), "dd/MM/yyyy", CultureInfo.InvariantCulture).ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture);
    }

    /// <summary>The time now in India (UTC+05:30).</summary>
    public static DateTime ConvertUTCTimeToIndianTime()
    {
        return DateTime.UtcNow.AddMinutes(330);
    }

    /// <summary>"Jan" … "Dec".</summary>
    public static List<string> MonthsList()
    {
        List<string> months = new List<string>();
        for (int i = 1; i <= 12; i++) months.Add(GetMonthName(i, true));
        return months;
    }

    /// <summary>The month's name, short ("Jan") or full ("January").</summary>
    public static string GetMonthName(int month, bool shortName)
    {
        return shortName ? CultureInfo.InvariantCulture.DateTimeFormat.GetAbbreviatedMonthName(month) : CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(month);
    }

    /// <summary>For a staff user (level other than 1): selects their own department and disables the list.</summary>
    public static void SetStaffDepartment(DropDownList list)
    {
        if (Convert.ToInt32(HttpContext.Current.Session["LevelId"]) == 1)
            return;
        int deptId = UserDepartmentId();
        if (deptId == 0)
            return;
        list.SelectedValue = deptId.ToString();
        list.Enabled = false;
    }

    /// <summary>The signed-in employee's department, 0 when there is none.</summary>
    public static int UserDepartmentId()
    {
        DataTable dt = new NsCAPDAL.CAPEmpDAL().GetEmployeeByCode(Convert.ToString(HttpContext.Current.Session["EmpCode"]));
        return dt.Rows.Count == 0 ? 0 : Convert.ToInt32(dt.Rows[0]["DepartmentId"]);
    }

    /// <summary>The months Page_Load offers for a year: up to last month (this month from the 25th) in the current year, all twelve before.</summary>
    public string[] GetMonthsForYear(int year)
    {
        DateTime now = ConvertUTCTimeToIndianTime();
        int toMonth = year < now.Year ? 12 : year > now.Year ? 0 : (now.Day < 25 ? now.Month - 1 : now.Month);
        List<string> months = new List<string>();
        for (int i = 1; i <= toMonth; i++) months.Add(GetMonthName(i, true));
        return months.ToArray();
    }

    /// <summary>Sends an HTML table as the Excel download fileName.xls and ends the response.</summary>
    public static void SendExcel(string fileName, string table)
    {
        HttpResponse response = HttpContext.Current.Response;
        response.Clear();
        response.ContentType = "application/vnd.ms-excel";
        response.AddHeader("Content-Disposition", "attachment; filename=" + fileName + ".xls");
        response.Write(table);
        response.End();
    }

    /// <summary>A report's heading.</summary>
    public static string ReportHead(string title)
    {
        return "<div class='reportHead' style='text-align:center;font-weight:bold'>" + title + "</div>";
    }

    /// <summary>A Print button for #tblReport where allowed, and a Cancel button running cancelScript.</summary>
    public static string AppendUtilityButtons(bool allowPrint, string cancelScript)
    {
        string html = "<div class='utilityButtons'>";
        if (allowPrint)
            html += "<input type='button' class='buttonStyle' value='Print' onclick='PrintReport()'/>&nbsp;";
        if (cancelScript != "")
            html += "<input type='button' class='buttonStyle' value='Cancel' onclick=\"" + cancelScript + "\"/>";
        return html + "</div>";
    }

    /// <summary>Computes each chosen employee's payslip of the month from their salary heads (percent heads
    /// of BASIC), stores it in place of an earlier one and returns the payslips' HTML. empId "-1", "0" or ""
    /// means every employee of the department ("0" = all) and type ("A" = all). With no department name
    /// (My Payslip) it shows the payslip stored for the month and stores nothing.</summary>
    public string GenerateStaffPayslip(int year, int month, string deptId, string deptName, string empId, bool allowPrint, string empType)
    {
        int emp;
        int.TryParse(empId, out emp);
        NsCAPDAL.CAPEmpDAL dal = new NsCAPDAL.CAPEmpDAL();
        DataSet ds = dal.GetPayslipEmployees(Convert.ToInt32(deptId), emp, string.IsNullOrEmpty(empType) ? 'A' : empType[0]);
        StringBuilder sb = new StringBuilder("<div id='tblReport' style='background-color:White'>");
        int count = 0;
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            int employeeId = Convert.ToInt32(dr["EmployeeId"]);
            DataTable heads = deptName == "" ? dal.GetPayslip(employeeId, year, month) : PayslipHeads(ds.Tables[1].Select("EmployeeId=" + employeeId));
            if (heads.Rows.Count == 0)
                continue;
            string saved = deptName == "" ? "" : dal.SavePayslip(employeeId, year, month, heads);
            if (saved != "")
                return "<span class='style24'>" + saved + "</span>";
            DataRow[] earnings = heads.Select("HeadType='E'"), deductions = heads.Select("HeadType='D'");
            double gross = earnings.Sum(r => Convert.ToDouble(r["Amount"])), deducted = deductions.Sum(r => Convert.ToDouble(r["Amount"]));
            sb.Append("<div style='page-break-after:always'><table width='95%' cellpadding='3' cellspacing='0' class='reportTable payslip'>");
            sb.Append("<tr><td colspan='4'>" + ReportHead("PAYSLIP FOR THE MONTH OF " + GetMonthName(month, false).ToUpperInvariant() + " " + year) + "</td></tr>");
            sb.Append("<tr><td>Emp.Code</td><td>" + dr["EmployeeCode"] + "</td><td>Emp.Name</td><td>" + HttpUtility.HtmlEncode(dr["EmployeeName"].ToString()) + "</td></tr>");
            sb.Append("<tr><td>Designation</td><td>" + HttpUtility.HtmlEncode(dr["Designation"].ToString()) + "</td><td>Department</td><td>" + dr["DepartmentName"] + "</td></tr>");
            sb.Append("<tr class='reportHeading2WithBackground'><td>Earnings</td><td align='right'>Amount</td><td>Deductions</td><td align='right'>Amount</td></tr>");
            for (int i = 0; i < Math.Max(earnings.Length, deductions.Length); i++)
            {
                sb.Append("<tr>" + (i < earnings.Length ? "<td>" + earnings[i]["HeadName"] + "</td><td align='right'>" + Money(earnings[i]["Amount"]) + "</td>" : "<td></td><td></td>"));
                sb.Append((i < deductions.Length ? "<td>" + deductions[i]["HeadName"] + "</td><td align='right'>" + Money(deductions[i]["Amount"]) + "</td>" : "<td></td><td></td>") + "</tr>");
            }
            sb.Append("<tr class='reportHeading2WithBackground'><td>Gross</td><td align='right'>" + Money(gross) + "</td><td>Total Deductions</td><td align='right'>" + Money(deducted) + "</td></tr>");
            sb.Append("<tr class='reportHeading2WithBackground'><td colspan='3'>Net Pay</td><td align='right'>" + Money(gross - deducted) + "</td></tr>");
            sb.Append("</table></div><br/>");
            count++;
        }
        if (count == 0)
            return "<span class='style24'>" + (deptName == "" ? "No payslip has been generated for " + GetMonthName(month, false) + " " + year : "No salary details for the selected employees") + "</span>";
        return sb.Append("</div>").Append(AppendUtilityButtons(allowPrint, "")).ToString();
    }

    /// <summary>A payslip's heads (HeadId, HeadName, HeadType, Amount) worked out from an employee's salary heads:
    /// a percent head is that percent of BASIC; a head of no amount is left out.</summary>
    static DataTable PayslipHeads(DataRow[] rows)
    {
        DataRow[] basic = rows.Where(r => r["HeadName"].ToString() == "BASIC").ToArray();
        double basicAmount = basic.Length > 0 ? Convert.ToDouble(basic[0]["Amount"]) : 0;
        DataTable heads = new DataTable();
        heads.Columns.Add("HeadId", typeof(long));
        heads.Columns.Add("HeadName", typeof(string));
        heads.Columns.Add("HeadType", typeof(string));
        heads.Columns.Add("Amount", typeof(double));
        foreach (DataRow h in rows)
        {
            double amount = h["Type"].ToString() == "P" ? Math.Round(basicAmount * Convert.ToDouble(h["Percent"]) / 100, 2) : Convert.ToDouble(h["Amount"]);
            if (amount != 0)
                heads.Rows.Add(h["HeadId"], h["HeadName"], h["HeadType"], amount);
        }
        return heads;
    }

    static string Money(object amount)
    {
        return Convert.ToDouble(amount).ToString("0.00", CultureInfo.InvariantCulture);
    }

    /// <summary>Stores the certificates an employee handed in: "" when done, else the reason.</summary>
    public string EmployeeCheckListSave(int empId, int[] cIds, string[] dates, string[] types, string empName, string[] names, string[] files, string[] modes)
    {
        if (empId <= 0 || cIds.Length == 0)
            return "Select the employee and the certificates";
        return new NsCAPDAL.CAPEmpDAL().SaveEmployeeCertificates(empId, cIds, dates, types);
    }

    /// <summary>The certificates an employee handed in, as HTML.</summary>
    public string LoadEmployeeCheckList(int empId, bool withHeading)
    {
        DataTable dt = new NsCAPDAL.CAPEmpDAL().GetEmployeeCertificates(empId);
        if (dt.Rows.Count == 0)
            return "<span class='style24'>No certificates received yet</span>";
        StringBuilder sb = new StringBuilder("<table id='tblCheckList' cellpadding='2' cellspacing='0' width='95%' class='popupTable'>");
        if (withHeading)
            sb.Append("<tr><td colspan='3' class='profileSubHead'>Certificates received</td></tr>");
        sb.Append("<tr class='gvHeaderStyle'><td align='left'>Certificate</td><td align='left'>Date</td><td align='left'>Original/Zerox</td></tr>");
        foreach (DataRow dr in dt.Rows)
            sb.Append("<tr><td align='left'>" + dr["CName"] + "</td><td align='left'>" + dr["DOS"] + "</td><td align='left'>" + (dr["OriginalZerox"].ToString() == "O" ? "Original" : "Zerox") + "</td></tr>");
        return sb.Append("</table>").ToString();
    }

    /// <summary>The acknowledgement, to print, of the certificates received from an employee on a date.</summary>
    public string GenerateEmployeeCheckListAcknowledgement(string empName, string date, string[] names)
    {
        StringBuilder sb = new StringBuilder("<div id='tblReport' style='background-color:White'>" + ReportHead("ACKNOWLEDGEMENT"));
        sb.Append("<p>Received from " + HttpUtility.HtmlEncode(empName) + " on " + HttpUtility.HtmlEncode(date) + " the following certificates:</p><ol>");
        foreach (string name in names)
            sb.Append("<li>" + HttpUtility.HtmlEncode(name) + "</li>");
        return sb.Append("</ol></div>").Append(AppendUtilityButtons(true, "$('#divReport').html('')")).ToString();
    }

    /// <summary>The URL of the employee's photo (~/Employee/Photos/ID.jpg), a blank placeholder where there is none.</summary>
    public string RetunEmployeePhotoPath(string empCode, string empId)
    {
        string photo = "Employee/Photos/" + empId + ".jpg";
        return VirtualPathUtility.ToAbsolute(System.IO.File.Exists(HttpContext.Current.Server.MapPath("~/" + photo)) ? "~/" + photo : "~/Images/nophoto.gif");
    }

    /// <summary>A table of rows as HTML: the headings, then each row's columns.</summary>
    static string HtmlTable(DataTable dt, string[] headings, string[] columns, string none)
    {
        if (dt.Rows.Count == 0)
            return "<span class='style24'>" + none + "</span>";
        StringBuilder sb = new StringBuilder("<table width='100%' cellpadding='2' cellspacing='0'><tr>");
        foreach (string h in headings)
            sb.Append("<td class='headcellBorder'>" + h + "</td>");
        sb.Append("</tr>");
        foreach (DataRow dr in dt.Rows)
        {
            sb.Append("<tr>");
            foreach (string c in columns)
                sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr[c].ToString()) + "</td>");
            sb.Append("</tr>");
        }
        return sb.Append("</table>").ToString();
    }

    /// <summary>The employee's leaves, as HTML.</summary>
    public string ShowEmployeeLeaveHistory(int empId, bool allowPrint)
    {
        return HtmlTable(new NsCAPDAL.CAPEmpDAL().GetEmployeeLeaveHistory(empId), new[] { "Leave", "From", "To", "Days" },
            new[] { "LName", "FromDate", "ToDate", "NoOfDays" }, "No leaves") + (allowPrint ? AppendUtilityButtons(true, "") : "");
    }

    /// <summary>The stored payslips (from … to "dd/MM/yyyy", "" = all) as HTML: a row a month with each head, gross, deductions and net.</summary>
    public string ShowSalarySummary(int deptId, int desigId, string empCode, string from, string to, bool allowPrint)
    {
        DataSet ds = new NsCAPDAL.CAPEmpDAL().GetSalarySummary(deptId, desigId, empCode, from == "" ? "" : DateConversion(from), to == "" ? "" : DateConversion(to), 'A');
        DataTable slips = ds.Tables[0], heads = ds.Tables[1];
        DataTable rows = new DataTable();
        rows.Columns.Add("Month");
        string[] names = heads.DefaultView.ToTable(true, "HeadName", "type").Rows.Cast<DataRow>().Select(r => r["HeadName"].ToString()).ToArray();
        foreach (string name in names) rows.Columns.Add(name);
        rows.Columns.Add("Gross");
        rows.Columns.Add("Deductions");
        rows.Columns.Add("Net");
        foreach (DataRow slip in slips.Rows)
        {
            DataRow r = rows.NewRow();
            r["Month"] = GetMonthName(Convert.ToInt32(slip["PayslipMonth"]), true) + " " + slip["PayslipYear"];
            double gross = 0, deducted = 0;
            foreach (DataRow h in heads.Select("PayslipId=" + slip["PayslipId"]))
            {
                r[h["HeadName"].ToString()] = Money(h["Amount"]);
                if (h["type"].ToString() == "E") gross += Convert.ToDouble(h["Amount"]); else deducted += Convert.ToDouble(h["Amount"]);
            }
            r["Gross"] = Money(gross);
            r["Deductions"] = Money(deducted);
            r["Net"] = Money(gross - deducted);
            rows.Rows.Add(r);
        }
        string[] columns = rows.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray();
        return HtmlTable(rows, columns, columns, "No payslips") + (allowPrint ? AppendUtilityButtons(true, "") : "");
    }

    /// <summary>The faculty member's results and feedback, as HTML.</summary>
    public string ShowFacultyPerformance(int empId, bool allowPrint)
    {
        return HtmlTable(new NsCAPDAL.CAPEmpDAL().GetFacultyPerformance(empId), new[] { "Academic Year", "Subject", "Pass %", "Feedback" },
            new[] { "AcademicYear", "Subject", "PassPercentage", "FeedbackScore" }, "No performance records") + (allowPrint ? AppendUtilityButtons(true, "") : "");
    }

    /// <summary>Sums periods written years.months (3.08 is 3 years 8 months), carrying months at 12:
    /// "" for none, else years.months that decimal.Parse reads back.</summary>
    public static string CalculateYearsAndMonths(decimal[] periods)
    {
        int years = 0, months = 0;
        foreach (decimal p in periods)
        {
            years += (int)decimal.Truncate(p);
            months += (int)decimal.Round((p - decimal.Truncate(p)) * 100);
        }
        years += months / 12;
        months %= 12;
        return years == 0 && months == 0 ? "" : years + "." + months.ToString("00");
    }
}
