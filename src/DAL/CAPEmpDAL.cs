using System;
using System.Data;
using System.Globalization;
using System.Linq;
using Mono.Data.Sqlite;

namespace NsCAPDAL
{
    /// <summary>Employees' data: leaves, salaries, checklists, profiles.</summary>
    public class CAPEmpDAL
    {
        /// <summary>EmployeeId, EmployeeCode, LevelId, DepartmentId of the employee with that code (the sign-in stand-in).</summary>
        public DataTable GetEmployeeByCode(string code)
        {
            return CAPDb.Table("SELECT EmployeeId, EmployeeCode, LevelId, DepartmentId FROM Employees WHERE EmployeeCode = @p0", code);
        }

        /// <summary>EmployeeId, EmployeeName, EmployeeCode, RelaxDays of a department (0 = all) and type (T, N; 'A' = all).</summary>
        public DataTable GetEmployeeList(int deptId, char TOrN)
        {
            return CAPDb.Table("SELECT EmployeeId, EmployeeName, EmployeeCode, RelaxDays FROM Employees WHERE (@p0 = 0 OR DepartmentId = @p0) AND (@p1 = 'A' OR EmpType = @p1) ORDER BY EmployeeName", deptId, TOrN.ToString());
        }

        public DataTable GetEmployeesLeaveRules(int deptId, char TOrN)
        {
            return GetEmployeeList(deptId, TOrN);
        }

        /// <summary>Sets RelaxDays, the number of leave days, of each employee in dtEmps (EmployeeId, RelaxDays).</summary>
        public string SaveEmployeesLeaveRules(string strEmpIds, DataTable dtEmps)
        {
            return CAPDb.Change(con =>
            {
                foreach (DataRow dr in dtEmps.Rows)
                    CAPDb.Exec(con, "UPDATE Employees SET RelaxDays = @p0 WHERE EmployeeId = @p1", dr["RelaxDays"], dr["EmployeeId"]);
            });
        }

        /// <summary>Tables[0]: EmployeeId, EmployeeName, EmployeeCode of a department.</summary>
        public DataSet GetEmployeesList(int deptId)
        {
            return GetEmployeesList(deptId, 0);
        }

        /// <summary>Tables[0]: EmployeeId, EmployeeName, EmployeeCode of a department and designation (0 = all).</summary>
        public DataSet GetEmployeesList(int deptId, int desigId)
        {
            return CAPDb.Set("SELECT EmployeeId, EmployeeName, EmployeeCode FROM Employees WHERE (@p0 = 0 OR DepartmentId = @p0) AND (@p1 = 0 OR DesignationId = @p1) ORDER BY EmployeeName", deptId, desigId);
        }

        /// <summary>Records a day worked ("dd-MMM-yyyy") that earns a day of compensation leave.</summary>
        public string SaveEmployeeCompensationLeave(int empId, string workedDate)
        {
            DateTime day = CAPDb.ParseDate(workedDate);
            return CAPDb.Change(con => CAPDb.Exec(con, "INSERT INTO CompensationLeaves (EmployeeId, WorkedDate) VALUES (@p0, @p1)", empId, CAPDb.Iso(day)));
        }

        /// <summary>WorkedDate ("dd-MMM-yyyy"), isused: whether a compensation leave has used the day.</summary>
        public DataTable GetEmployeeCompensationLeaves(int empId)
        {
            DataTable dt = CAPDb.Table("SELECT WorkedDate, UsedBy IS NOT NULL AS isused FROM CompensationLeaves WHERE EmployeeId = @p0 ORDER BY WorkedDate", empId);
            foreach (DataRow dr in dt.Rows)
                dr["WorkedDate"] = CAPDb.ShowDate(dr["WorkedDate"]);
            return dt;
        }

        /// <summary>Deletes a day worked ("dd-MMM-yyyy") that no leave has used.</summary>
        public string DeleteEmployeeCompensationLeave(int empId, string workedDate)
        {
            DateTime day = CAPDb.ParseDate(workedDate);
            return CAPDb.Change(con =>
            {
                if (CAPDb.Exec(con, "DELETE FROM CompensationLeaves WHERE EmployeeId = @p0 AND WorkedDate = @p1 AND UsedBy IS NULL", empId, CAPDb.Iso(day)) == 0)
                    throw new CAPDb.Refusal("A compensation leave has used this day");
            });
        }

        /// <summary>An employee's leaves of a type in a year: Slno, FromDate, ToDate (dd/MM/yyyy), NoOfDays,
        /// isHalfDay (F, L or empty). total: their RelaxDays, for type 1000 their unused compensation days,
        /// -2000 for no employee; used: the days of that type taken in the year.</summary>
        public DataTable GetEmployeeLeaves(int empId, int leaveId, ref double total, ref double used, int year)
        {
            DataSet ds = CAPDb.Set("SELECT Slno, strftime('%d/%m/%Y', FromDate) AS FromDate, strftime('%d/%m/%Y', ToDate) AS ToDate, NoOfDays, HalfDayOn AS isHalfDay " +
                "FROM StaffLeaves WHERE EmployeeId = @p0 AND LeaveId = @p1 AND substr(FromDate, 1, 4) = @p2 ORDER BY StaffLeaves.FromDate; " +
                "SELECT RelaxDays, (SELECT COUNT(*) FROM CompensationLeaves c WHERE c.EmployeeId = e.EmployeeId AND UsedBy IS NULL) AS Unused FROM Employees e WHERE EmployeeId = @p0",
                empId, leaveId, year.ToString());
            DataTable dt = ds.Tables[0];
            if (ds.Tables[1].Rows.Count == 0)
            {
                total = -2000;
                return dt;
            }
            total = Convert.ToDouble(ds.Tables[1].Rows[0][leaveId == CompensationLeaveId ? "Unused" : "RelaxDays"]);
            used = dt.AsEnumerable().Sum(r => Convert.ToDouble(r["NoOfDays"]));
            return dt;
        }

        /// <summary>An employee's leaves: LeaveId (the leave's number), FromDate, ToDate (dd/MM/yyyy), NoOfDays;
        /// total: their RelaxDays; used: the days of those leaves.</summary>
        public DataTable GetEmployeeLeaves(int empId, ref int total, ref int used)
        {
            DataSet ds = CAPDb.Set("SELECT Slno AS LeaveId, strftime('%d/%m/%Y', FromDate) AS FromDate, strftime('%d/%m/%Y', ToDate) AS ToDate, NoOfDays " +
                "FROM StaffLeaves WHERE EmployeeId = @p0 ORDER BY StaffLeaves.FromDate; SELECT RelaxDays FROM Employees WHERE EmployeeId = @p0", empId);
            DataTable dt = ds.Tables[0];
            total = ds.Tables[1].Rows.Count == 0 ? 0 : Convert.ToInt32(ds.Tables[1].Rows[0]["RelaxDays"]);
            used = Convert.ToInt32(dt.AsEnumerable().Sum(r => Convert.ToDouble(r["NoOfDays"])));
            return dt;
        }

        /// <summary>The staff leaves of a department (0 = all) in a month (0 = every month) of a year: EmployeeCode,
        /// EmployeeName, LName, FromDate, ToDate (dd/MM/yyyy), NoOfDays, HalfDayOn.</summary>
        public DataTable GetStaffLeaves(int deptId, int month, int year)
        {
            DateTime first = new DateTime(year, month == 0 ? 1 : month, 1), last = month == 0 ? new DateTime(year, 12, 31) : first.AddMonths(1).AddDays(-1);
            return CAPDb.Table("SELECT EmployeeCode, EmployeeName, IFNULL(LName, '-') AS LName, strftime('%d/%m/%Y', FromDate) AS FromDate, strftime('%d/%m/%Y', ToDate) AS ToDate, " +
                "NoOfDays, HalfDayOn FROM StaffLeaves s JOIN Employees e ON e.EmployeeId = s.EmployeeId LEFT JOIN LeaveTypes t ON t.LId = s.LeaveId " +
                "WHERE (@p0 = 0 OR e.DepartmentId = @p0) AND s.FromDate <= @p2 AND s.ToDate >= @p1 ORDER BY EmployeeCode, s.FromDate", deptId, CAPDb.Iso(first), CAPDb.Iso(last));
        }

        public const int CompensationLeaveId = 1000;

        /// <summary>Applies (slno 0) or changes a leave of a type from … to ("dd-MMM-yyyy"), halfDayOn "", "F" or "L".</summary>
        public string InsertUpdateStaffLeave(int slno, int empId, int leaveId, string from, string to, string halfDayOn, char status, string approvedBy, string remarks, string document, bool fromStaffModule)
        {
            DateTime f = CAPDb.ParseDate(from), t = CAPDb.ParseDate(to);
            return CAPDb.Change(con => SaveLeave(con, slno, empId, leaveId, f, t, halfDayOn ?? "", status, approvedBy, remarks, document));
        }

        /// <summary>Applies (id 0) or changes leave id from … to ("dd-MMM-yyyy"); a changed leave keeps its type.</summary>
        public string InsertUpdateStaffLeave(int id, int empId, string from, string to)
        {
            DateTime f = CAPDb.ParseDate(from), t = CAPDb.ParseDate(to);
            return CAPDb.Change(con =>
            {
                object leaveId = CAPDb.Scalar(con, "SELECT LeaveId FROM StaffLeaves WHERE Slno = @p0", id);
                SaveLeave(con, id, empId, leaveId, f, t, "", 'A', null, "", "");
            });
        }

        static void SaveLeave(SqliteConnection con, int slno, int empId, object leaveId, DateTime from, DateTime to, string halfDayOn, char status, string approvedBy, string remarks, string document)
        {
            leaveId = leaveId == null || leaveId == DBNull.Value ? null : (object)Convert.ToInt32(leaveId);
            bool includePH = Convert.ToString(CAPDb.Scalar(con, "SELECT IncludePH FROM LeaveTypes WHERE LId = @p0", leaveId)) == "Y";
            double days = LeaveDays(con, from, to, includePH, halfDayOn);
            if (days <= 0)
                throw new CAPDb.Refusal("No leave days from " + from.ToString("dd/MM/yyyy") + " to " + to.ToString("dd/MM/yyyy"));
            object[] values = { empId, leaveId, CAPDb.Iso(from), CAPDb.Iso(to), days, halfDayOn, status.ToString(), approvedBy, remarks, document, slno };
            if (slno == 0)
            {
                CAPDb.Exec(con, "INSERT INTO StaffLeaves (EmployeeId, LeaveId, FromDate, ToDate, NoOfDays, HalfDayOn, Status, ApprovedBy, Remarks, Document) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9)", values);
                slno = Convert.ToInt32(CAPDb.Scalar(con, "SELECT last_insert_rowid()"));
            }
            else if (CAPDb.Exec(con, "UPDATE StaffLeaves SET FromDate = @p2, ToDate = @p3, NoOfDays = @p4, HalfDayOn = @p5, Status = @p6, ApprovedBy = @p7, Remarks = @p8, Document = @p9 WHERE Slno = @p10 AND EmployeeId = @p0", values) == 0)
                throw new CAPDb.Refusal("No such leave");
            if (leaveId != null && (int)leaveId == CompensationLeaveId)
            {
                // each day of the leave uses one unused day worked, the earliest first
                CAPDb.Exec(con, "UPDATE CompensationLeaves SET UsedBy = NULL WHERE UsedBy = @p0", slno);
                int needed = (int)Math.Ceiling(days);
                int marked = CAPDb.Exec(con, "UPDATE CompensationLeaves SET UsedBy = @p0 WHERE rowid IN (SELECT rowid FROM CompensationLeaves WHERE EmployeeId = @p1 AND UsedBy IS NULL ORDER BY WorkedDate LIMIT @p2)", slno, empId, needed);
                if (marked < needed)
                    throw new CAPDb.Refusal("Only " + marked + " compensation days are available");
            }
        }

        /// <summary>The days of a leave from … to: less Sundays and holidays unless includePH, less half a day for a half day.</summary>
        static double LeaveDays(SqliteConnection con, DateTime from, DateTime to, bool includePH, string halfDayOn)
        {
            DataTable holidays = new DataTable();
            using (SqliteCommand cmd = CAPDb.Command(con, "SELECT HolidayDate, ToDate FROM Holidays WHERE HolidayDate <= @p1 AND ToDate >= @p0", new object[] { CAPDb.Iso(from), CAPDb.Iso(to) }))
                holidays.Load(cmd.ExecuteReader());
            double days = 0;
            for (DateTime d = from; d <= to; d = d.AddDays(1))
            {
                string iso = CAPDb.Iso(d);
                bool off = d.DayOfWeek == DayOfWeek.Sunday || holidays.AsEnumerable().Any(h => string.CompareOrdinal(h["HolidayDate"].ToString(), iso) <= 0 && string.CompareOrdinal(h["ToDate"].ToString(), iso) >= 0);
                if (includePH || !off) days++;
            }
            return halfDayOn == "F" || halfDayOn == "L" ? days - 0.5 : days;
        }

        public string DeleteEmployeeLeave(int slno, int empId, int leaveId)
        {
            return CAPDb.Change(con => CAPDb.Exec(con, "DELETE FROM StaffLeaves WHERE Slno = @p0 AND EmployeeId = @p1 AND LeaveId = @p2", slno, empId, leaveId));
        }

        public string DeleteStaffLeave(int id)
        {
            return CAPDb.Change(con => CAPDb.Exec(con, "DELETE FROM StaffLeaves WHERE Slno = @p0", id));
        }

        /// <summary>Tables: employees of a department (0 = all) and type (T, N; A = all); salary heads
        /// (HeadId, HeadName, Type); their heads (EmployeeId, SalaryHeadId, Amount, Percent).</summary>
        public DataSet GetEmployeeSalaryHeadsByDept(int deptId, string TorN)
        {
            const string employees = "SELECT EmployeeId FROM Employees WHERE (@p0 = 0 OR DepartmentId = @p0) AND (@p1 = 'A' OR EmpType = @p1)";
            return CAPDb.Set("SELECT EmployeeId, EmployeeCode, EmployeeName FROM Employees WHERE EmployeeId IN (" + employees + ") ORDER BY EmployeeCode; " +
                "SELECT HeadId, HeadName, Type FROM SalaryHeads ORDER BY HeadType DESC, HeadId; " +
                "SELECT EmployeeId, SalaryHeadId, Amount, Percent FROM EmployeeSalaryHeads WHERE EmployeeId IN (" + employees + ")", deptId, TorN);
        }

        /// <summary>Replaces the salary heads of the employees in dt (EmployeeId, SalaryHeadId, Amount, Percent).</summary>
        public string SaveEmployeeSalaryHeads(string strEmpIds, DataTable dt)
        {
            return CAPDb.Change(con =>
            {
                foreach (DataRow dr in dt.Rows)
                    CAPDb.Exec(con, "INSERT OR REPLACE INTO EmployeeSalaryHeads (EmployeeId, SalaryHeadId, Amount, Percent) VALUES (@p0, @p1, @p2, @p3)",
                        dr["EmployeeId"], dr["SalaryHeadId"], dr["Amount"], dr["Percent"]);
            });
        }

        /// <summary>Tables: employees of a department (0 = all) and type, or the one employee empId
        /// (EmployeeId, EmployeeCode, EmployeeName, Designation, DepartmentName); their salary heads
        /// (EmployeeId, HeadId, HeadName, Type, HeadType, Amount, Percent).</summary>
        public DataSet GetPayslipEmployees(int deptId, int empId, char empType)
        {
            const string employees = "SELECT EmployeeId FROM Employees WHERE (@p1 > 0 AND EmployeeId = @p1) OR (@p1 <= 0 AND (@p0 = 0 OR DepartmentId = @p0) AND (@p2 = 'A' OR EmpType = @p2))";
            return CAPDb.Set("SELECT e.EmployeeId, EmployeeCode, EmployeeName, Designation, DepartmentName FROM Employees e JOIN Designations g ON g.DesignationId = e.DesignationId " +
                "JOIN Departments d ON d.DepartmentId = e.DepartmentId WHERE e.EmployeeId IN (" + employees + ") ORDER BY EmployeeCode; " +
                "SELECT EmployeeId, HeadId, HeadName, Type, HeadType, Amount, Percent FROM EmployeeSalaryHeads JOIN SalaryHeads ON HeadId = SalaryHeadId " +
                "WHERE EmployeeId IN (" + employees + ") ORDER BY HeadType DESC, HeadId", deptId, empId, empType.ToString());
        }

        /// <summary>Stores an employee's payslip of a month (heads: HeadId, HeadName, HeadType, Amount), replacing an earlier one.</summary>
        public string SavePayslip(int empId, int year, int month, DataTable heads)
        {
            return CAPDb.Change(con =>
            {
                CAPDb.Exec(con, "DELETE FROM Payslips WHERE EmployeeId = @p0 AND PayslipYear = @p1 AND PayslipMonth = @p2", empId, year, month);
                CAPDb.Exec(con, "INSERT INTO Payslips (EmployeeId, PayslipYear, PayslipMonth) VALUES (@p0, @p1, @p2)", empId, year, month);
                object id = CAPDb.Scalar(con, "SELECT last_insert_rowid()");
                foreach (DataRow dr in heads.Rows)
                    CAPDb.Exec(con, "INSERT INTO PayslipHeads (PayslipId, HeadId, HeadName, HeadType, Amount) VALUES (@p0, @p1, @p2, @p3, @p4)", id, dr["HeadId"], dr["HeadName"], dr["HeadType"], dr["Amount"]);
            });
        }

        /// <summary>The heads of an employee's payslip stored for a month: HeadId, HeadName, HeadType, Amount (none when there is none).</summary>
        public DataTable GetPayslip(int empId, int year, int month)
        {
            return CAPDb.Table("SELECT HeadId, HeadName, HeadType, Amount FROM PayslipHeads WHERE PayslipId = " +
                "(SELECT PayslipId FROM Payslips WHERE EmployeeId = @p0 AND PayslipYear = @p1 AND PayslipMonth = @p2) ORDER BY HeadType DESC, HeadId", empId, year, month);
        }

        /// <summary>The stored payslips from … to ("dd-MMM-yyyy"; "" = no bound). Tables[0]: one row a payslip
        /// (EmpCode, empname, doj, desig, dob, dept, panno, fathername, accno, PayslipMonth, PayslipId);
        /// Tables[1]: PayslipId, HeadName, type (E/D), Amount.</summary>
        public DataSet GetSalarySummary(int deptId, int desigId, string empCode, string from, string to, char empType)
        {
            string first = from == "" ? "" : CAPDb.Iso(CAPDb.ParseDate(from)).Substring(0, 7), last = to == "" ? "" : CAPDb.Iso(CAPDb.ParseDate(to)).Substring(0, 7);
            const string payslips = "SELECT p.PayslipId FROM Payslips p JOIN Employees e ON e.EmployeeId = p.EmployeeId WHERE (@p0 = 0 OR e.DepartmentId = @p0) AND (@p1 = 0 OR e.DesignationId = @p1) " +
                "AND (@p2 = '' OR e.EmployeeCode = @p2) AND (@p5 = 'A' OR e.EmpType = @p5) AND (@p3 = '' OR printf('%04d-%02d', PayslipYear, PayslipMonth) >= @p3) AND (@p4 = '' OR printf('%04d-%02d', PayslipYear, PayslipMonth) <= @p4)";
            return CAPDb.Set("SELECT EmployeeCode AS EmpCode, EmployeeName AS empname, strftime('%d/%m/%Y', DOJ) AS doj, Designation AS desig, strftime('%d/%m/%Y', DOB) AS dob, " +
                "DepartmentName AS dept, PAN AS panno, FatherName AS fathername, AccountNo AS accno, PayslipMonth, PayslipYear, p.PayslipId FROM Payslips p " +
                "JOIN Employees e ON e.EmployeeId = p.EmployeeId JOIN Designations g ON g.DesignationId = e.DesignationId JOIN Departments d ON d.DepartmentId = e.DepartmentId " +
                "WHERE p.PayslipId IN (" + payslips + ") ORDER BY EmployeeCode, PayslipYear, PayslipMonth; " +
                "SELECT PayslipId, HeadName, HeadType AS type, Amount FROM PayslipHeads WHERE PayslipId IN (" + payslips + ") ORDER BY HeadType DESC, HeadId",
                deptId, desigId, empCode ?? "", first, last, empType.ToString());
        }

        /// <summary>The attendance muster's data from … to ("dd-MMM-yyyy") for one employee or a department's
        /// (0 = all) employees of a type: [0] holidays (HolidayDate, ToDate), [1] employees (EmployeeId, DeviceId,
        /// EmployeeName, EmployeeCode), [2] leaves (EmployeeId, LeaveFrom, LeaveTo, isHalfDayForL, BTime, ETime
        /// "dd-MMM-yyyy"), [3] the device's records (UserId, CheckDate "dd/MM/yyyy", CheckTime), [4] unused,
        /// [5] EmployeeId, RelaxDays.</summary>
        public DataSet GetStaffAttendanceMaster(int empId, int deptId, string from, string to, string empType)
        {
            string f = CAPDb.Iso(CAPDb.ParseDate(from)), t = CAPDb.Iso(CAPDb.ParseDate(to));
            const string employees = "SELECT EmployeeId FROM Employees WHERE (@p0 > 0 AND EmployeeId = @p0) OR (@p0 <= 0 AND (@p1 = 0 OR DepartmentId = @p1) AND (@p4 = 'A' OR EmpType = @p4))";
            DataSet ds = CAPDb.Set("SELECT HolidayDate, ToDate FROM Holidays WHERE HolidayDate <= @p3 AND ToDate >= @p2; " +
                "SELECT EmployeeId, DeviceId, EmployeeName, EmployeeCode FROM Employees WHERE EmployeeId IN (" + employees + ") ORDER BY EmployeeCode; " +
                "SELECT EmployeeId, FromDate AS LeaveFrom, ToDate AS LeaveTo, HalfDayOn AS isHalfDayForL, FromDate AS BTime, ToDate AS ETime FROM StaffLeaves " +
                "WHERE EmployeeId IN (" + employees + ") AND FromDate <= @p3 AND ToDate >= @p2; " +
                "SELECT UserId, strftime('%d/%m/%Y', CheckDate) AS CheckDate, CheckTime FROM AttendanceRecords WHERE CheckDate BETWEEN @p2 AND @p3 " +
                "AND UserId IN (SELECT DeviceId FROM Employees WHERE EmployeeId IN (" + employees + ")); " +
                "SELECT 0 AS Unused WHERE 0; " +
                "SELECT EmployeeId, RelaxDays FROM Employees WHERE EmployeeId IN (" + employees + ")", empId, deptId, f, t, string.IsNullOrEmpty(empType) ? "A" : empType);
            ToDates(ds.Tables[0], "HolidayDate", "ToDate");
            ToDates(ds.Tables[2], "LeaveFrom", "LeaveTo");
            foreach (DataRow dr in ds.Tables[2].Rows)
                foreach (string c in new[] { "BTime", "ETime" })
                    dr[c] = CAPDb.ShowDate(dr[c]);
            return ds;
        }

        /// <summary>Turns columns of "yyyy-MM-dd" text into DateTime columns, as DataTable.Select's date literals need.</summary>
        static void ToDates(DataTable dt, params string[] columns)
        {
            foreach (string c in columns)
            {
                DataColumn col = dt.Columns.Add(c + "_", typeof(DateTime));
                foreach (DataRow dr in dt.Rows)
                    dr[col] = DateTime.Parse(dr[c].ToString(), CultureInfo.InvariantCulture);
                int at = dt.Columns[c].Ordinal;
                dt.Columns.Remove(c);
                col.ColumnName = c;
                col.SetOrdinal(at);
            }
        }

        /// <summary>Stores certificates an employee handed in (CId, date "dd/MM/yyyy", O original or Z copy),
        /// each in place of an earlier entry of the same certificate.</summary>
        public string SaveEmployeeCertificates(int empId, int[] cIds, string[] dates, string[] types)
        {
            return CAPDb.Change(con =>
            {
                for (int i = 0; i < cIds.Length; i++)
                    CAPDb.Exec(con, "INSERT OR REPLACE INTO EmployeeCertificates (EmployeeId, CId, DOS, OriginalZerox) VALUES (@p0, @p1, @p2, @p3)", empId, cIds[i],
                        CAPDb.Iso(DateTime.ParseExact(dates[i].Trim(), "dd/MM/yyyy", CultureInfo.InvariantCulture)), types[i]);
            });
        }

        /// <summary>CName, DOS (dd/MM/yyyy), OriginalZerox of the certificates an employee handed in.</summary>
        public DataTable GetEmployeeCertificates(int empId)
        {
            return CAPDb.Table("SELECT CName, strftime('%d/%m/%Y', DOS) AS DOS, OriginalZerox FROM EmployeeCertificates JOIN Certificates USING (CId) WHERE EmployeeId = @p0 ORDER BY CId", empId);
        }

        /// <summary>An employee's profile, seven tables: the employee, the degree, PG and other qualifications,
        /// experience, service details, family.</summary>
        public DataSet GetEmployeeDetails(string code)
        {
            const string emp = "(SELECT EmployeeId FROM Employees WHERE EmployeeCode = @p0)";
            return CAPDb.Set("SELECT e.EmployeeId AS employeeid, EmployeeName, Designation, DepartmentName, Gender, ShortName, strftime('%d/%m/%Y', DOB) AS DOB, " +
                "strftime('%d/%m/%Y', DOJ) AS DOJ, CorrespondenceAddress, MartialStatus, strftime('%d/%m/%Y', DOM) AS DOM, LandLinePhone, CellPhone, AccountNo, BankName, " +
                "IFSCCode, RTGSNO, PFNo, PAN, Adharcardno, EMailID, sscboard, sscyop, sscpercent, interboard, interyop, interpercent FROM Employees e " +
                "JOIN Designations g ON g.DesignationId = e.DesignationId JOIN Departments d ON d.DepartmentId = e.DepartmentId WHERE e.EmployeeCode = @p0; " +
                "SELECT Qualification AS DegreeQualification, Specialisation AS Branch, YOP, Percentage FROM EmployeeQualifications WHERE EmployeeId = " + emp + " AND Level = 'D' ORDER BY SlNo; " +
                "SELECT SlNo, Qualification, Specialisation, YOP, Percentage, Grade FROM EmployeeQualifications WHERE EmployeeId = " + emp + " AND Level = 'P' ORDER BY SlNo; " +
                "SELECT SlNo, Qualification, Specialisation, YOP, Percentage, Grade FROM EmployeeQualifications WHERE EmployeeId = " + emp + " AND Level = 'O' ORDER BY SlNo; " +
                "SELECT serialno, remarks, designation, strftime('%d/%m/%Y', periodfrom) AS periodfrom, strftime('%d/%m/%Y', periodto) AS periodto, teachingexperience, " +
                "researchexperience, salary, payscale FROM EmployeeExperience WHERE EmployeeId = " + emp + " ORDER BY serialno; " +
                "SELECT Religion, Category, Appointment, AppointmentType, FacultyType, Payscale, SalaryMode FROM EmployeeService WHERE EmployeeId = " + emp + "; " +
                "SELECT serialno, membername, relationname, age, aadhar, strftime('%d/%m/%Y', dob) AS dob, insurancename, insuranceno FROM EmployeeFamily WHERE EmployeeId = " + emp + " ORDER BY serialno", code);
        }

        /// <summary>The library's books issued to the employee: Tables[1] accno, title, authorname, issuedate, duedate.</summary>
        public DataSet GetStaffBookIssues(string code)
        {
            return CAPDb.Set("SELECT EmployeeId, EmployeeName FROM Employees WHERE EmployeeCode = @p0; " +
                "SELECT accno, title, authorname, strftime('%d/%m/%Y', issuedate) AS issuedate, strftime('%d/%m/%Y', duedate) AS duedate FROM LibraryIssues WHERE EmployeeCode = @p0 ORDER BY issuedate", code);
        }

        /// <summary>LName, FromDate, ToDate (dd/MM/yyyy), NoOfDays of all the employee's leaves.</summary>
        public DataTable GetEmployeeLeaveHistory(int empId)
        {
            return CAPDb.Table("SELECT IFNULL(LName, '-') AS LName, strftime('%d/%m/%Y', FromDate) AS FromDate, strftime('%d/%m/%Y', ToDate) AS ToDate, NoOfDays " +
                "FROM StaffLeaves s LEFT JOIN LeaveTypes t ON t.LId = s.LeaveId WHERE EmployeeId = @p0 ORDER BY s.FromDate", empId);
        }

        /// <summary>AcademicYear, Subject, PassPercentage, FeedbackScore of a faculty member.</summary>
        public DataTable GetFacultyPerformance(int empId)
        {
            return CAPDb.Table("SELECT AcademicYear, Subject, PassPercentage, FeedbackScore FROM FacultyPerformance WHERE EmployeeId = @p0 ORDER BY AcademicYear", empId);
        }
    }
}
