using System;
using System.Data;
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

        /// <summary>flag 'I' inserts, 'U' updates designation id.</summary>
        public string InsertUpdateDesignation(char flag, int desigId, string designation, char desigType, int hierarchy, char spancontrol)
        {
            return CAPDb.Change(con =>
            {
                if (flag == 'I')
                    CAPDb.Exec(con, "INSERT INTO Designations (Designation, DesignationType, Hierarchy, spancontrol) VALUES (@p0, @p1, @p2, @p3)",
                        designation, desigType.ToString(), hierarchy, spancontrol.ToString());
                else
                    CAPDb.Exec(con, "UPDATE Designations SET Designation = @p0, DesignationType = @p1, Hierarchy = @p2, spancontrol = @p3 WHERE DesignationId = @p4",
                        designation, desigType.ToString(), hierarchy, spancontrol.ToString(), desigId);
            });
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
    }
}
