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
                dr["WorkedDate"] = DateTime.Parse(dr["WorkedDate"].ToString(), CultureInfo.InvariantCulture).ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture);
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
                "FROM StaffLeaves WHERE EmployeeId = @p0 AND LeaveId = @p1 AND substr(FromDate, 1, 4) = @p2 ORDER BY FromDate; " +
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
                "FROM StaffLeaves WHERE EmployeeId = @p0 ORDER BY FromDate; SELECT RelaxDays FROM Employees WHERE EmployeeId = @p0", empId);
            DataTable dt = ds.Tables[0];
            total = ds.Tables[1].Rows.Count == 0 ? 0 : Convert.ToInt32(ds.Tables[1].Rows[0]["RelaxDays"]);
            used = Convert.ToInt32(dt.AsEnumerable().Sum(r => Convert.ToDouble(r["NoOfDays"])));
            return dt;
        }

        const int CompensationLeaveId = 1000;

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
    }
}
