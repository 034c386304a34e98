using System;
using System.Data;

namespace NsCAPDAL
{
    /// <summary>Employees' data: leaves, salaries, checklists, profiles.</summary>
    public class CAPEmpDAL
    {
        /// <summary>EmployeeId, EmployeeCode, LevelId of the employee with that code (the sign-in stand-in).</summary>
        public DataTable GetEmployeeByCode(string code)
        {
            return CAPDb.Table("SELECT EmployeeId, EmployeeCode, LevelId FROM Employees WHERE EmployeeCode = @p0", code);
        }
    }
}
