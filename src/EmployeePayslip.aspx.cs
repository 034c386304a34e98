/*
 * Serves the staff payslip page and an Excel export of the monthly attendance muster. On first
 * load it fills the department, year, employee and month lists, and client script reacts to
 * changes in them. The Ajax methods list employees, build payslips and give the months for a year
 * through the data layer and the General helpers. When the query string has an export key,
 * ExportMuster calls ShowMusterReport, which fetches the month's attendance data set and passes it
 * to AddMusterRecordsToListview. That method fills the static _dtUsers table, which ExportMuster
 * then reads to write its HTML table.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NsCAPDAL;

public partial class Employee_EmployeePayslip : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers the page class so client-side script can call the methods marked
        // Ajax.AjaxMethod.
        Ajax.Utility.RegisterTypeForAjax(typeof(Employee_EmployeePayslip));
        if (Request.QueryString["export"] != null)
        {
            // The export runs on any request that carries the export key, postback or not, and it
            // runs before the list setup below.
            ExportMuster(Request.QueryString["export"]);
        }
        if (!IsPostBack)
        {
            HtmlGenericControl ctrl = (HtmlGenericControl)Master.FindControl("MasterBody");
            ctrl.Attributes.Add("onload", "PayslipOnLoad()");

            CAPAdminDAL objCAP = new CAPAdminDAL();
            DataTable dtCategory = objCAP.GetDepartments(0);
            // Puts an -All- entry with id 0 at the top of the departments the data layer returned.
            DataRow dr = dtCategory.NewRow();
            dr["DepartmentId"] = 0;
            dr["DepartmentName"] = "-All-";
            dtCategory.Rows.InsertAt(dr, 0);
            ddlDepartment.DataTextField = "DepartmentName";
            ddlDepartment.DataValueField = "DepartmentId";
            ddlDepartment.DataSource = dtCategory;
            ddlDepartment.DataBind();

            int year;
            int toMonth;
            int i;

            // The year list holds the current year and the one before it, both read from the
            // Indian-time clock, under a Year placeholder with value -1.
            year = General.ConvertUTCTimeToIndianTime().Year;
            ddlYear.Items.Add(year.ToString());
            year--;
            ddlYear.Items.Add(year.ToString());

            ddlYear.Items.Insert(0, new ListItem("Year", "-1"));
            ddlYear.Attributes.Add("onchange", "_fillMonths(this)");
            ddlEmployees.Items.Add(new ListItem("-All-", "-1"));
            ddlDepartment.Attributes.Add("onchange", "_fillEmployees()");

            toMonth = General.ConvertUTCTimeToIndianTime().Month;
            // A month is listed only from its 25th day on. For example, on 10 March toMonth
            // becomes 2, so only January and February are listed, and before 25 January no month
            // is listed at all.
            if (General.ConvertUTCTimeToIndianTime().Day < 25)
                toMonth--;

            for (i = 1; i <= toMonth; i++)
            {
                ddlMonth.Items.Add(new ListItem(General.GetMonthName(i,true), i.ToString()));
            }
            ddlMonth.Items.Insert(0, new ListItem("Month", "-1"));
            ddlMonth.Attributes.Add("onchange", "_clearPayslip()");
        }
    }

    /// <summary>
    /// Char.Parse needs TOrN to be exactly one character. A parse failure or a data failure is
    /// rethrown with a message prefix and the original exception inside.
    /// </summary>
    [Ajax.AjaxMethod]
    public DataSet FillEmployees(string TOrN, int deptId)
    {
        DataSet EmployeeData = new DataSet(); // for returning
        try
        {
            CAPEmpDAL objCAP = new CAPEmpDAL();
            DataTable EmployeeTable = objCAP.GetEmployeeList(deptId, Char.Parse(TOrN));

            // Copy gives a table that belongs to no DataSet, since a DataTable can belong to only
            // one DataSet and the returned table may already have an owner.
            EmployeeData.Tables.Add(EmployeeTable.Copy());
        }
        catch (Exception ex)
        {
            throw new Exception("The employees could not be listed: " + ex.Message, ex);
        }
        return EmployeeData;
    }
    /// <summary>
    /// The payslip markup is built entirely by General.GenerateStaffPayslip; this method only
    /// forwards the client's choices.
    /// </summary>
    [Ajax.AjaxMethod]
    public string GeneratePaySlip(int Year, int Month ,string DeptId, string DeptName, string EmpId, bool AllowPrint, string emptype)
    {
        General g = new General();
        return g.GenerateStaffPayslip(Year, Month, DeptId, DeptName, EmpId, AllowPrint, emptype);
    }

    /// <summary>
    /// Being static, this one table is shared by every request to the page.
    /// AddMusterRecordsToListview replaces it, and ExportMuster reads it right after.
    /// </summary>
    private static DataTable _dtUsers = new DataTable();

    /// <summary>
    /// For each user row, walks the days from _fromDate to _toDate and stores present, absent,
    /// working and leave day counts in four columns added to table 1. The data set is read by
    /// index: 0 holidays, 1 users, 2 leaves, 3 punch records and 5 relax days. A single-employee
    /// call (_EmpId &gt; 0) matches leaves and punches by date alone, while an all-employee call
    /// (0) filters them by employee id and device id.
    /// </summary>
    private void AddMusterRecordsToListview(DataSet _dsAttMuster, DateTime _fromDate, DateTime _toDate, int _EmpId)
    {
        DataTable _dtHol = _dsAttMuster.Tables[0];
        _dtUsers = _dsAttMuster.Tables[1];
        _dtUsers.Columns.Add("DaysPres", typeof(System.Double));
        _dtUsers.Columns.Add("DaysAbsent", typeof(System.Double));
        _dtUsers.Columns.Add("TotWorkingDays", typeof(System.Double));
        _dtUsers.Columns.Add("TotLeaves", typeof(System.Double));

        DataTable _dtLeaves = _dsAttMuster.Tables[2];
        DataTable _dtAttRecords = _dsAttMuster.Tables[3];
        DataTable _dtRelax = _dsAttMuster.Tables[5];

        int _Index = 0;
        String _DeviceId = "";
        DateTime _startDate = _fromDate;
        for (_Index = 0; _Index < _dtUsers.Rows.Count; _Index++)
        {
            double _dblAbsentDays = 0, _dblPresentDays = 0, _dblSundays = 0, _dblLeaveDays=0;

            DataRow _drUsers = _dtUsers.Rows[_Index];
            // Restarts the walk from the month's first day for each user.
            _fromDate = _startDate;

            _DeviceId = _dtUsers.Rows[_Index]["DeviceId"].ToString();
            // A user without a device id skips the day walk and gets zero in all four columns.
            if (_DeviceId != "")
            {
                string _rEmpId = _EmpId.ToString();
                if (_EmpId == 0)
                    _rEmpId = _dtUsers.Rows[_Index]["EmployeeId"].ToString();


                _drUsers["DaysPres"] = 0;
                string _Date;
                // Each day lands in one bucket. Sundays and holidays count for nothing here, and
                // leave days go to TotLeaves. Every other day is present, absent, or half of each.
                while (_fromDate <= _toDate)
                {
                    _Date = _fromDate.ToString("dd-MMM-yyyy");
                    if (_fromDate.ToString("ddd") == "Sun")
                    {
                        _dblSundays++;
                        _fromDate = _fromDate.AddDays(1);
                        continue;
                    }
                
                    // Dates are written as #dd-MMM-yyyy# literals so the DataTable expression
                    // compares them with the holiday's date range, inclusive at both ends.
                    DataRow[] _HolidayRows = _dtHol.Select("#" + _Date + "#>=HolidayDate And #" + _Date + "#<=ToDate");
                    if (_HolidayRows.Length > 0)
                    {
                        _fromDate = _fromDate.AddDays(1);
                        continue;
                    }

                    DataRow[] _LeaveRows;
                    if (_EmpId > 0)
                        _LeaveRows = _dtLeaves.Select("#" + _Date + "#>=LeaveFrom And #" + _Date + "#<=LeaveTo");
                    else
                        _LeaveRows = _dtLeaves.Select("#" + _Date + "#>=LeaveFrom And #" + _Date + "#<=LeaveTo And EmployeeId='" + _rEmpId + "'");
                    if (_LeaveRows.Length > 0)
                    {
                        // Only the first matching leave row is checked. A leave marked F is a half
                        // day on its BTime date, and one marked L is a half day on its ETime date,
                        // each compared as text with the dd-MMM-yyyy day. Such a day adds 0.5 to
                        // absent, present and leave, while any other leave day adds 1 to leave
                        // only.
                        if ((_LeaveRows[0]["isHalfDayForL"].ToString() == "F" && _LeaveRows[0]["BTime"].ToString() == _Date) || 
                            (_LeaveRows[0]["isHalfDayForL"].ToString() == "L" && _LeaveRows[0]["ETime"].ToString() == _Date))
                        {
                            _dblAbsentDays+= 0.5;
                            _dblPresentDays += 0.5;
                            _dblLeaveDays += 0.5;
                        }
                        else
                          _dblLeaveDays += 1;

                        _fromDate = _fromDate.AddDays(1);
                        continue;
                    }

                    DataRow[] _rowsAttRecords;
                    // Punches are matched on the dd/MM/yyyy CheckDate text and sorted by
                    // CheckTime, so row 0 is the earlier punch.
                    if (_EmpId > 0)
                        _rowsAttRecords = _dtAttRecords.Select("CheckDate='" + _fromDate.ToString("dd/MM/yyyy") + "'", "CheckTime");
                    else
                        _rowsAttRecords = _dtAttRecords.Select("UserId='" + _DeviceId + "' and CheckDate='" + _fromDate.ToString("dd/MM/yyyy") + "'", "CheckTime");
                    bool isPresent = false;
                    if (_rowsAttRecords != null && _rowsAttRecords.Length > 0)
                    {
                        isPresent = true;

                        // Exactly two punches whose gap has an hours part of 1 to 4 make a half
                        // day. For example, 09:00 to 12:30 gives diff.Hours 3, so 0.5 absent and
                        // 0.5 present. A 45-minute gap gives Hours 0 and a 09:00 to 18:00 pair
                        // gives 9, and both count as full present days, as does any other punch
                        // count.
                        if (_rowsAttRecords.Length == 2)
                        {
                            DateTime _t1 = DateTime.Parse(_rowsAttRecords[0]["CheckTime"].ToString());
                            DateTime _t2 = DateTime.Parse(_rowsAttRecords[1]["CheckTime"].ToString());

                            TimeSpan diff = _t2 - _t1;
                            if (diff.Hours > 0 && diff.Hours <= 4)
                            {
                                _dblAbsentDays += 0.5;
                                _dblPresentDays += 0.5;
                                _fromDate = _fromDate.AddDays(1);
                                continue;
                            }
                        }

                    }

                    if (!isPresent)
                    {
                        _dblAbsentDays++;
                    }
                    else
                    {
                        _dblPresentDays ++;
                    }

                    _fromDate = _fromDate.AddDays(1);

                }

                // Relax days from table 5 turn absences into presence, up to the number of relax
                // days. For example, 3 absent and 2 relax give 1 absent and 2 more present, while
                // 5 relax against 3 absent clears all 3.
                if (_dblAbsentDays > 0)
                {
                    double _compLeave = 0;
                    DataRow[] _employeeRelax;
                    if (_EmpId > 0)
                        _employeeRelax = _dtRelax.Select("EmployeeId='" + _EmpId + "'");
                    else
                        _employeeRelax = _dtRelax.Select("EmployeeId='" + _drUsers["EmployeeId"].ToString() + "'");

                    if (_employeeRelax != null && _employeeRelax.Length > 0 && Convert.ToDouble(_employeeRelax[0]["RelaxDays"].ToString()) > 0)
                    {
                        _compLeave = Convert.ToDouble(_employeeRelax[0]["RelaxDays"].ToString());
                        if (_compLeave > _dblAbsentDays)
                        {
                            _dblPresentDays += _dblAbsentDays;
                            _dblAbsentDays = 0;
                        }
                        else
                        {
                            _dblAbsentDays -= _compLeave;
                            _dblPresentDays += _compLeave;
                        }
                    }
                }
            }

            _drUsers["DaysPres"] = _dblPresentDays;
            _drUsers["DaysAbsent"] = _dblAbsentDays;
            // Working days are present plus absent, so Sundays, holidays and whole leave days are
            // left out.
            _drUsers["TotWorkingDays"] = _dblPresentDays + _dblAbsentDays;
            _drUsers["TotLeaves"] = _dblLeaveDays;
       }
    }

    private void ShowMusterReport(int Year, int Month, int DeptId, int EmpId , string EmpType)
    {
        // F is the first and T the last day of the month. For February 2024, DaysInMonth is 29, so
        // T is F plus 28 days, which is 29 February.
        DateTime F = new DateTime(Year, Month, 1);
        DateTime T = F.AddDays(DateTime.DaysInMonth(F.Year, F.Month) - 1);

        DataSet ds = null;

        CAPEmpDAL objEmp = new CAPEmpDAL();

        // The two branches differ only in the employee id, so a non-positive EmpId becomes 0,
        // meaning all employees.
        if (EmpId > 0)
        {
            ds = objEmp.GetStaffAttendanceMaster(EmpId, DeptId, F.ToString("dd-MMM-yyyy"), T.ToString("dd-MMM-yyyy"), EmpType);
            AddMusterRecordsToListview(ds, F, T, EmpId);
        }
        else
        {
            ds = objEmp.GetStaffAttendanceMaster(0, DeptId, F.ToString("dd-MMM-yyyy"), T.ToString("dd-MMM-yyyy"), EmpType);
            AddMusterRecordsToListview(ds, F, T, 0);
        }
    }

    // The attendance muster of the chosen year, month, department and employee as an Excel download.
    private void ExportMuster(string kind)
    {
        // Query values go through Convert.ToInt32, which gives 0 for a missing key and throws on
        // text that is not a number. Math.Max turns a negative emp such as -1 into 0, and employee
        // type A is always used.
        ShowMusterReport(Convert.ToInt32(Request.QueryString["year"]), Convert.ToInt32(Request.QueryString["month"]),
            Convert.ToInt32(Request.QueryString["dept"]), Math.Max(0, Convert.ToInt32(Request.QueryString["emp"])), "A");
        System.Text.StringBuilder sb = new System.Text.StringBuilder("<table border='1'><tr><th>Emp.Code</th><th>Emp.Name</th><th>Days Present</th><th>Days Absent</th><th>Working Days</th><th>Leaves</th></tr>");
        foreach (DataRow dr in _dtUsers.Rows)
        {
            // Only the employee name is HTML-encoded; the code and the four counts are appended as
            // they stand.
            sb.Append("<tr><td>" + dr["EmployeeCode"] + "</td><td>" + HttpUtility.HtmlEncode(dr["EmployeeName"].ToString()) + "</td><td>" + dr["DaysPres"] + "</td><td>" + dr["DaysAbsent"] + "</td><td>" + dr["TotWorkingDays"] + "</td><td>" + dr["TotLeaves"] + "</td></tr>");
        }
        General.SendExcel(kind, sb.Append("</table>").ToString());
    }

    /// <summary>
    /// The month list for a chosen year comes from General.GetMonthsForYear.
    /// </summary>
    [Ajax.AjaxMethod]
    public string[] FillMonthsByYear(int yearId)
    {
        General g = new General();
        return g.GetMonthsForYear(yearId);
    }
}
