using System;
using System.Data;
using System.Linq;
using System.Web.UI.WebControls;

namespace NsCAPDAL
{
    /// <summary>Master data: departments, designations, leave types.</summary>
    public class CAPAdminDAL
    {
        /// <summary>DepartmentId, DepartmentName; 0 = all.</summary>
        public DataTable GetDepartments(int deptId)
        {
            return CAPDb.Table("SELECT DepartmentId, DepartmentName FROM Departments WHERE @p0 = 0 OR DepartmentId = @p0 ORDER BY DepartmentName", deptId);
        }

        /// <summary>Fills the list with the departments after a first "select" item.</summary>
        public void FillDepartments(DropDownList list)
        {
            list.Items.Clear();
            list.Items.Add(new ListItem("-Select-", ""));
            foreach (DataRow dr in GetDepartments(0).Rows)
                list.Items.Add(new ListItem(dr["DepartmentName"].ToString(), dr["DepartmentId"].ToString()));
        }

        /// <summary>The designations of a type (A, T, H, E, P); '0' = all.</summary>
        public DataTable GetDesignations(char desigType)
        {
            return CAPDb.Table("SELECT DesignationId, Designation, DesignationType, Hierarchy, spancontrol FROM Designations WHERE @p0 = '0' OR DesignationType = @p0 ORDER BY Hierarchy, Designation", desigType.ToString());
        }

        /// <summary>0 = all designations.</summary>
        public DataTable GetDesignations(int desigId)
        {
            return CAPDb.Table("SELECT DesignationId, Designation, DesignationType, Hierarchy, spancontrol FROM Designations WHERE @p0 = 0 OR DesignationId = @p0 ORDER BY Hierarchy, Designation", desigId);
        }

        /// <summary>flag 'I' inserts, 'U' updates designation id. A name that exists answers "2627" on an insert
        /// and "2601" on an update, the codes that the page checks.</summary>
        public string InsertUpdateDesignation(char flag, int desigId, string designation, char desigType, int hierarchy, char spancontrol)
        {
            string result = CAPDb.Change(con =>
            {
                if (flag == 'I')
                    CAPDb.Exec(con, "INSERT INTO Designations (Designation, DesignationType, Hierarchy, spancontrol) VALUES (@p0, @p1, @p2, @p3)",
                        designation, desigType.ToString(), hierarchy, spancontrol.ToString());
                else
                    CAPDb.Exec(con, "UPDATE Designations SET Designation = @p0, DesignationType = @p1, Hierarchy = @p2, spancontrol = @p3 WHERE DesignationId = @p4",
                        designation, desigType.ToString(), hierarchy, spancontrol.ToString(), desigId);
            });
            return flag == 'U' && result == "2627" ? "2601" : result;
        }

        public string DeleteDesignation(int desigId)
        {
            return CAPDb.Change(con => CAPDb.Exec(con, "DELETE FROM Designations WHERE DesignationId = @p0", desigId));
        }

        /// <summary>0 = all leave types.</summary>
        public DataTable GetLeaveTypes(int leaveId)
        {
            return CAPDb.Table("SELECT LId, LName, LSName, LType, IncludePH, HODLimit, CheckEligibility, UploadDocs FROM LeaveTypes WHERE @p0 = 0 OR LId = @p0 ORDER BY LId", leaveId);
        }

        /// <summary>mode 'I' inserts, 'U' updates leave type LId.</summary>
        public string InsertUpdateLeaveType(char mode, int LId, string name, string shortName, int hodLimit, char LType, char includePH, char checkEligibility, char uploadDocs)
        {
            return CAPDb.Change(con =>
            {
                object[] values = { name, shortName, hodLimit, LType.ToString(), includePH.ToString(), checkEligibility.ToString(), uploadDocs.ToString(), LId };
                if (mode == 'I')
                    CAPDb.Exec(con, "INSERT INTO LeaveTypes (LName, LSName, HODLimit, LType, IncludePH, CheckEligibility, UploadDocs) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)", values);
                else
                    CAPDb.Exec(con, "UPDATE LeaveTypes SET LName = @p0, LSName = @p1, HODLimit = @p2, LType = @p3, IncludePH = @p4, CheckEligibility = @p5, UploadDocs = @p6 WHERE LId = @p7", values);
            });
        }

        public string DeleteLeaveType(int LId)
        {
            return CAPDb.Change(con => CAPDb.Exec(con, "DELETE FROM LeaveTypes WHERE LId = @p0", LId));
        }

        /// <summary>CId, CName of the certificates of a type ('E': an employee's), the active ones or all.</summary>
        public DataTable GetCertificates(char type, bool activeOnly)
        {
            return CAPDb.Table("SELECT CId, CName FROM Certificates WHERE CType = @p0 AND (@p1 = 0 OR IsActive = 1) ORDER BY CId", type.ToString(), activeOnly);
        }

        /// <summary>The check list of a department's employees (0 = all): Tables[0] DepartmentId, EmployeeId,
        /// EmployeeCode, EmployeeName, Designation; Tables[1] EmployeeId, CName, OriginalZerox, DOS (dd/MM/yyyy).</summary>
        public DataSet ShowEmployeeCheckList(int deptId)
        {
            return CAPDb.Set("SELECT DepartmentId, EmployeeId, EmployeeCode, EmployeeName, Designation FROM Employees e JOIN Designations g ON g.DesignationId = e.DesignationId " +
                "WHERE @p0 = 0 OR DepartmentId = @p0 ORDER BY EmployeeCode; " +
                "SELECT c.EmployeeId, CName, OriginalZerox, strftime('%d/%m/%Y', DOS) AS DOS FROM EmployeeCertificates c JOIN Certificates USING (CId) " +
                "JOIN Employees e ON e.EmployeeId = c.EmployeeId WHERE @p0 = 0 OR DepartmentId = @p0 ORDER BY CId", deptId);
        }

        /// <summary>DesignationID, Designation of the designations below the employee's in Hierarchy.</summary>
        public DataTable showDesignations(int empId)
        {
            return CAPDb.Table("SELECT DesignationId AS DesignationID, Designation FROM Designations WHERE Hierarchy > " +
                "(SELECT Hierarchy FROM Designations g JOIN Employees e ON e.DesignationId = g.DesignationId WHERE EmployeeId = @p0) ORDER BY Hierarchy, Designation", empId);
        }

        /// <summary>"1,2," → the ids 1 and 2, as ",1,2," for instr().</summary>
        static string IdList(string ids)
        {
            int id;
            return "," + string.Join(",", ids.Split(',').Where(s => int.TryParse(s.Trim(), out id)).Select(s => s.Trim())) + ",";
        }

        /// <summary>EmployeeCode, EmployeeName, Designation, DepartmentName of the staff of the designations "1,2,".</summary>
        public DataTable showStaff(string desigIds)
        {
            return CAPDb.Table("SELECT EmployeeCode, EmployeeName, Designation, DepartmentName FROM Employees e JOIN Designations g ON g.DesignationId = e.DesignationId " +
                "JOIN Departments d ON d.DepartmentId = e.DepartmentId WHERE instr(@p0, ',' || e.DesignationId || ',') > 0 ORDER BY Hierarchy, EmployeeName", IdList(desigIds));
        }

        /// <summary>The number the next assignment gets: past every number given out, deleted ones too,
        /// since their files stay under it.</summary>
        const string NextAssignmentNo = "SELECT MAX(IFNULL(MAX(AID), 0), IFNULL((SELECT seq FROM sqlite_sequence WHERE name = 'Assignments'), 0)) + 1";

        /// <summary>MaxNo: the number the next assignment gets.</summary>
        public DataTable getmaxassignmentnumber()
        {
            return CAPDb.Table(NextAssignmentNo + " AS MaxNo FROM Assignments");
        }

        /// <summary>Assigns the work to the staff "E002,E003," with the attachments "a_5_1,b_5_2,": a message for the page.</summary>
        public string saveAssignments(string codes, string assignment, int assignedBy, string docs)
        {
            string[] staff = codes.Split(',').Select(c => c.Trim()).Where(c => c != "").ToArray();
            if (staff.Length == 0)
                return "Please select atleast one employee from the list..!";
            string error = CAPDb.Change(con =>
            {
                object aid = CAPDb.Scalar(con, NextAssignmentNo + " FROM Assignments");
                CAPDb.Exec(con, "INSERT INTO Assignments (AID, ADate, Assignment, AssignedBy) VALUES (@p0, date('now'), @p1, @p2)", aid, assignment, assignedBy);
                foreach (string code in staff)
                    CAPDb.Exec(con, "INSERT INTO AssignmentStaff (AID, EmployeeCode) VALUES (@p0, @p1)", aid, code);
                foreach (string doc in docs.Split(',').Where(d => d != ""))
                    CAPDb.Exec(con, "INSERT INTO AssignmentAttachments (AID, Attachment) VALUES (@p0, @p1)", aid, doc);
            });
            return error == "" ? "Assigned to " + staff.Length + " staff" : error;
        }

        /// <summary>AID, ADate, Assignment, Attachments (a link to download them), AStatus (o/c) of the work the user assigned to an employee.</summary>
        public DataTable showAssignments(string code, int assignedBy)
        {
            return CAPDb.Table("SELECT a.AID, ADate, Assignment, CASE WHEN n.Files > 0 THEN '<a href=''downloadFile.aspx?aid=' || a.AID || '''>' || n.Files || ' file(s)</a>' ELSE '' END AS Attachments, AStatus " +
                "FROM Assignments a JOIN AssignmentStaff s ON s.AID = a.AID LEFT JOIN (SELECT AID, COUNT(*) AS Files FROM AssignmentAttachments GROUP BY AID) n ON n.AID = a.AID " +
                "WHERE s.EmployeeCode = @p0 AND a.AssignedBy = @p1 ORDER BY a.AID", code, assignedBy);
        }

        /// <summary>Takes the assignments " 5, 6" that the user assigned from the employee (an assignment left with no staff goes): the employee's code.</summary>
        public string deleteAssignments(string aids, string code, int assignedBy)
        {
            string error = CAPDb.Change(con =>
            {
                CAPDb.Exec(con, "DELETE FROM AssignmentStaff WHERE instr(@p0, ',' || AID || ',') > 0 AND EmployeeCode = @p1 AND AID IN (SELECT AID FROM Assignments WHERE AssignedBy = @p2)", IdList(aids), code, assignedBy);
                CAPDb.Exec(con, "DELETE FROM Assignments WHERE AID NOT IN (SELECT AID FROM AssignmentStaff)");
            });
            return error == "" ? code : error;
        }

        /// <summary>Opens the closed and closes the open assignments " 5, 6," that the user assigned to the employee: the employee's code.</summary>
        public string changeStatus(string aids, string code, int assignedBy)
        {
            string error = CAPDb.Change(con => CAPDb.Exec(con, "UPDATE AssignmentStaff SET AStatus = CASE AStatus WHEN 'o' THEN 'c' ELSE 'o' END " +
                "WHERE instr(@p0, ',' || AID || ',') > 0 AND EmployeeCode = @p1 AND AID IN (SELECT AID FROM Assignments WHERE AssignedBy = @p2)", IdList(aids), code, assignedBy));
            return error == "" ? code : error;
        }

        /// <summary>Attachment: the files of an assignment.</summary>
        public DataTable getAttachments(int aid)
        {
            return CAPDb.Table("SELECT Attachment FROM AssignmentAttachments WHERE AID = @p0", aid);
        }

        /// <summary>Attachment: the files of a response.</summary>
        public DataTable getResponseAttachments(int responseId)
        {
            return CAPDb.Table("SELECT Attachment FROM ResponseAttachments WHERE ResponseId = @p0", responseId);
        }
    }
}
