using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class LeavesTests
{
    readonly Browser b;
    public LeavesTests(SiteFixture site) { b = new Browser(site); }

    int NewLeaveType(string name, string includePH)
    {
        Assert.Equal("", b.CallText("Employee_LeavesMaster", "SaveLeaveTypes", 0, name, name.Substring(0, 3), "0", "P", includePH, "N", "N"));
        return int.Parse(Regex.Match(b.CallText("Employee_LeavesMaster", "getLeaveTypes", true, true), @"OnLeaveTypeEditClick\((\d+),'" + name + "'").Groups[1].Value);
    }

    string Leaves(int leaveId, int empId, int year = 2026) => b.CallText("StaffLeaves", "GetExistingLeaves", leaveId, empId, year, true, true);

    static string Totals(double total, double used, double available) =>
        "Total Leaves &nbsp;:&nbsp;" + total + " </b></td><td><b>Used Leaves&nbsp;:&nbsp;<label id='lblUseLeaves'>" + used + "</label></b></td><td><b>Available Leaves&nbsp;:&nbsp;<label id='lblActLeaves'>" + available + "</label>";

    [Fact]
    public void LeaveRulesSetOnTheirPageAreTheTotalsOfStaffLeavesNew()
    {
        Assert.Contains("getEmps(this)", b.Get("LeaveRulesNew.aspx"));
        string list = b.CallText("Employee_LeaveRulesNew", "getEmployees", 2, "T");
        Assert.Contains("Bala Krishnan ( E002 )", list);
        Assert.DoesNotContain("E004", list);
        Assert.Equal("", b.CallText("Employee_LeaveRulesNew", "SaveEmployeeLeaveRules", "2", "11"));
        Assert.Contains("id='txt_2'  value='11'", b.CallText("Employee_LeaveRulesNew", "getEmployees", 2, "T"));
        Assert.Contains("Available Leaves&nbsp;:&nbsp;<label id='lblActLeaves'>11</label>", b.CallText("Employee_StaffLeavesNew", "GetExistingLeaves", 2));
    }

    [Fact]
    public void StaffLeavesNewAppliesEditsAndDeletesALeave()
    {
        Assert.Contains("Ajax.Employee_StaffLeavesNew", b.Get("StaffLeavesNew.aspx"));
        Assert.Contains("Esther Paul ( E005 )", b.CallText("Employee_StaffLeavesNew", "LoadEmployees", 1, "N"));
        Assert.Equal("", b.CallText("Employee_StaffLeavesNew", "InsUpdtEmpLeave", 0, 5, "02/03/2026", "03/03/2026"));
        string leaves = b.CallText("Employee_StaffLeavesNew", "GetExistingLeaves", 5);
        string id = Regex.Match(leaves, @"_onDeleteClick\((\d+)\)").Groups[1].Value;
        Assert.Contains("<td>02/03/2026</td><td>03/03/2026</td><td>2</td>", leaves);
        Assert.Equal("", b.CallText("Employee_StaffLeavesNew", "InsUpdtEmpLeave", int.Parse(id), 5, "02/03/2026", "06/03/2026"));
        leaves = b.CallText("Employee_StaffLeavesNew", "GetExistingLeaves", 5);
        Assert.Contains("<td>02/03/2026</td><td>06/03/2026</td><td>5</td>", leaves);
        Assert.Contains("Available Leaves&nbsp;:&nbsp;<label id='lblActLeaves'>6</label></b></td><td><b>Used Leaves&nbsp;:&nbsp;<label id='lblUseLeaves'>5</label>", leaves);
        Assert.Equal("", b.CallText("Employee_StaffLeavesNew", "DeleteLeave", int.Parse(id)));
        Assert.Contains("No Leaves Applied Yet.", b.CallText("Employee_StaffLeavesNew", "GetExistingLeaves", 5));
    }

    [Fact]
    public void StaffLeavesAppliesEditsAndDeletesALeaveOfAType()
    {
        Assert.Contains("Ajax.StaffLeaves", b.Get("staffleaves.aspx"));
        int type = NewLeaveType("Duty Leave", "N");
        Assert.Contains("Dev Patel ( E004 )", b.CallText("StaffLeaves", "LoadEmployees", 3, 3));
        Assert.Contains("Assistant Professor", b.CallText("StaffLeaves", "LoadDesignations", "T"));
        Assert.Equal("", b.CallText("Employee_LeaveRulesNew", "SaveEmployeeLeaveRules", "4", "0"));
        Assert.Contains("set Leave Rules", Leaves(type, 4));
        Assert.Equal("", b.CallText("Employee_LeaveRulesNew", "SaveEmployeeLeaveRules", "4", "10"));
        Assert.Equal("", b.CallText("StaffLeaves", "InsUpdtEmpLeave", 0, 4, type, "02/02/2026", "04/02/2026", ""));
        string leaves = Leaves(type, 4);
        Assert.Contains(Totals(10, 3, 7), leaves);
        int slno = int.Parse(Regex.Match(leaves, @"_onDeleteClick\((\d+)\)").Groups[1].Value);
        Assert.Equal("", b.CallText("StaffLeaves", "InsUpdtEmpLeave", slno, 4, type, "02/02/2026", "03/02/2026", "L"));
        leaves = Leaves(type, 4);
        Assert.Contains("<td>02/02/2026</td><td>03/02/2026</td><td>1.5</td><td>L</td>", leaves);
        Assert.Contains(Totals(10, 1.5, 8.5), leaves);
        Assert.Contains("No Leaves Applied Yet.", Leaves(type, 4, 2027));
        Assert.Equal("", b.CallText("StaffLeaves", "DeleteStaffLeave", slno, 4, type));
        Assert.Contains(Totals(10, 0, 10), Leaves(type, 4));
    }

    [Fact]
    public void LeaveDaysLeaveOutSundaysAndHolidaysUnlessTheTypeIncludesThem()
    {
        int working = NewLeaveType("Earned Leave", "N"), inclusive = NewLeaveType("Maternity Leave", "Y");
        // Sat 24 Jan 2026 to Tue 27 Jan: Sunday the 25th, Republic Day on the 26th
        Assert.Equal("", b.CallText("StaffLeaves", "InsUpdtEmpLeave", 0, 4, working, "24/01/2026", "27/01/2026", ""));
        Assert.Equal("", b.CallText("StaffLeaves", "InsUpdtEmpLeave", 0, 4, inclusive, "24/01/2026", "27/01/2026", "F"));
        Assert.Contains("<td>24/01/2026</td><td>27/01/2026</td><td>2</td>", Leaves(working, 4));
        Assert.Contains("<td>24/01/2026</td><td>27/01/2026</td><td>3.5</td><td>F</td>", Leaves(inclusive, 4));
        Assert.Equal("No leave days from 25/01/2026 to 26/01/2026", b.CallText("StaffLeaves", "InsUpdtEmpLeave", 0, 4, working, "25/01/2026", "26/01/2026", ""));
        Assert.Equal("Can't apply leave for different years", b.CallText("StaffLeaves", "InsUpdtEmpLeave", 0, 4, working, "30/12/2026", "02/01/2027", ""));
    }

    [Fact]
    public void CompensationDayRecordedOnItsPageIsTakenAsCompensationLeave()
    {
        Assert.Contains("Ajax.Employee_setcompleave", b.Get("setcompleave.aspx"));
        Assert.Contains("Chitra Menon", b.CallText("Employee_setcompleave", "FillStaff", 2));
        Assert.Equal("", b.CallText("Employee_setcompleave", "SaveLeave", 3, "01/11/2026"));
        Assert.Equal("", b.CallText("Employee_setcompleave", "SaveLeave", 3, "08/11/2026"));
        Assert.Equal("2627", b.CallText("Employee_setcompleave", "SaveLeave", 3, "08/11/2026"));
        Assert.Contains("onDeleteClick('01-Nov-2026')", b.CallText("Employee_setcompleave", "FillEmployeeLeaves", 3, true));
        Assert.Contains(">2</label>", Leaves(1000, 3));
        Assert.Equal("Only 2 compensation days are available", b.CallText("StaffLeaves", "InsUpdtEmpLeave", 0, 3, 1000, "09/11/2026", "11/11/2026", ""));
        Assert.Equal("", b.CallText("StaffLeaves", "InsUpdtEmpLeave", 0, 3, 1000, "10/11/2026", "10/11/2026", ""));
        string days = b.CallText("Employee_setcompleave", "FillEmployeeLeaves", 3, true);
        Assert.DoesNotContain("onDeleteClick('01-Nov-2026')", days);
        Assert.Contains("onDeleteClick('08-Nov-2026')", days);
        Assert.Equal("A compensation leave has used this day", b.CallText("Employee_setcompleave", "DeleteLeave", 3, "01-Nov-2026"));
        Assert.Equal("", b.CallText("Employee_setcompleave", "DeleteLeave", 3, "08-Nov-2026"));
        string leave = Leaves(1000, 3);
        Assert.Contains("Total Leaves &nbsp;:&nbsp;0 ", leave);
        int slno = int.Parse(Regex.Match(leave, @"_onDeleteClick\((\d+)\)").Groups[1].Value);
        Assert.Equal("", b.CallText("StaffLeaves", "DeleteStaffLeave", slno, 3, 1000));
        Assert.Contains("onDeleteClick('01-Nov-2026')", b.CallText("Employee_setcompleave", "FillEmployeeLeaves", 3, true));
    }
}
