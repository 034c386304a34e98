/*
 * Tests leave types, leave rules and both staff-leave pages, through their Ajax methods and in a
 * real browser. NewLeaveType saves a type and then reads its new id out of the edit links of
 * getLeaveTypes, so each test applies leaves of its own type. Leaves fetches the list and totals
 * from StaffLeaves.GetExistingLeaves, and Totals rebuilds the exact totals fragment that list
 * should hold. Leaves are applied, edited, deleted, filtered by department and month, downloaded
 * as Excel, counted around Sundays and holidays, and drawn from recorded compensation days.
 */
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class LeavesTests
{
    readonly SiteFixture site;
    readonly Browser b;
    public LeavesTests(SiteFixture site) { this.site = site; b = new Browser(site); }

    int NewLeaveType(string name, string includePH)
    {
        // The short name is the first three letters of the name, and includePH is the only flag a
        // caller chooses. An empty reply means the type was saved.
        Assert.Equal("", b.CallText("Employee_LeavesMaster", "SaveLeaveTypes", 0, name, name.Substring(0, 3), "0", "P", includePH, "N", "N"));
        // The name goes into the pattern unescaped, so the names given here hold no regex
        // characters.
        return int.Parse(Regex.Match(b.CallText("Employee_LeavesMaster", "getLeaveTypes", true, true), @"OnLeaveTypeEditClick\((\d+),'" + name + "'").Groups[1].Value);
    }

    /// <summary>
    /// The year defaults to the one most of the test days fall in.
    /// </summary>
    string Leaves(int leaveId, int empId, int year = 2026) => b.CallText("StaffLeaves", "GetExistingLeaves", leaveId, empId, year, true, true);

    /// <summary>
    /// Numbers print with double's default ToString, so Totals(10, 1.5, 8.5) expects 10, 1.5 and
    /// 8.5. The fragment runs total, then used, then available.
    /// </summary>
    static string Totals(double total, double used, double available) =>
        "Total Leaves &nbsp;:&nbsp;" + total + " </b></td><td><b>Used Leaves&nbsp;:&nbsp;<label id='lblUseLeaves'>" + used + "</label></b></td><td><b>Available Leaves&nbsp;:&nbsp;<label id='lblActLeaves'>" + available + "</label>";

    [Fact]
    public void LeaveRulesSetOnTheirPageAreTheTotalsOfStaffLeavesNew()
    {
        Assert.Contains("getEmps(this)", b.Get("LeaveRulesNew.aspx"));
        string list = b.CallText("Employee_LeaveRulesNew", "getEmployees", 2, "T");
        Assert.Contains("Bala Krishnan ( E002 )", list);
        Assert.DoesNotContain("E004", list);
        // A rule of 11 for employee 2 shows up both as that employee's textbox value and as 11
        // available on StaffLeavesNew.
        Assert.Equal("", b.CallText("Employee_LeaveRulesNew", "SaveEmployeeLeaveRules", "2", "11"));
        Assert.Contains("id='txt_2'  value='11'", b.CallText("Employee_LeaveRulesNew", "getEmployees", 2, "T"));
        Assert.Contains("Available Leaves&nbsp;:&nbsp;<label id='lblActLeaves'>11</label>", b.CallText("Employee_StaffLeavesNew", "GetExistingLeaves", 2));
    }

    [Fact]
    public void StaffLeavesNewAppliesEditsAndDeletesALeaveListedInDateOrder()
    {
        Assert.Contains("Ajax.Employee_StaffLeavesNew", b.Get("StaffLeavesNew.aspx"));
        Assert.Contains("Esther Paul ( E005 )", b.CallText("Employee_StaffLeavesNew", "LoadEmployees", 1, "N"));
        // An id of 0 adds a leave. Both end days count, so this one is 2 days.
        Assert.Equal("", b.CallText("Employee_StaffLeavesNew", "InsUpdtEmpLeave", 0, 5, "02/03/2026", "03/03/2026"));
        string leaves = b.CallText("Employee_StaffLeavesNew", "GetExistingLeaves", 5);
        string id = Regex.Match(leaves, @"_onDeleteClick\((\d+)\)").Groups[1].Value;
        Assert.Contains("<td>02/03/2026</td><td>03/03/2026</td><td>2</td>", leaves);
        // A real id edits that leave instead, and stretched to five days it counts 5.
        Assert.Equal("", b.CallText("Employee_StaffLeavesNew", "InsUpdtEmpLeave", int.Parse(id), 5, "02/03/2026", "06/03/2026"));
        Assert.Equal("", b.CallText("Employee_StaffLeavesNew", "InsUpdtEmpLeave", 0, 5, "18/02/2026", "18/02/2026"));
        leaves = b.CallText("Employee_StaffLeavesNew", "GetExistingLeaves", 5);
        Assert.Matches("<td>18/02/2026</td>.*<td>02/03/2026</td><td>06/03/2026</td><td>5</td>", leaves);
        // Used 6 is the five-day leave plus the one-day leave. This page prints Available before
        // Used, the other order from Totals.
        Assert.Contains("Available Leaves&nbsp;:&nbsp;<label id='lblActLeaves'>6</label></b></td><td><b>Used Leaves&nbsp;:&nbsp;<label id='lblUseLeaves'>6</label>", leaves);
        // Every leave is deleted through the ids in its delete links, which empties the list.
        foreach (Match m in Regex.Matches(leaves, @"_onDeleteClick\((\d+)\)"))
            Assert.Equal("", b.CallText("Employee_StaffLeavesNew", "DeleteLeave", int.Parse(m.Groups[1].Value)));
        Assert.Contains("No Leaves Applied Yet.", b.CallText("Employee_StaffLeavesNew", "GetExistingLeaves", 5));
    }

    [Fact]
    public void StaffLeavesAppliesEditsAndDeletesALeaveOfAType()
    {
        Assert.Contains("Ajax.StaffLeaves", b.Get("staffleaves.aspx"));
        int type = NewLeaveType("Duty Leave", "N");
        Assert.Contains("Dev Patel ( E004 )", b.CallText("StaffLeaves", "LoadEmployees", 3, 3));
        Assert.Contains("Assistant Professor", b.CallText("StaffLeaves", "LoadDesignations", "T"));
        // With a rule of 0, the list asks for leave rules instead of showing leaves.
        Assert.Equal("", b.CallText("Employee_LeaveRulesNew", "SaveEmployeeLeaveRules", "4", "0"));
        Assert.Contains("set Leave Rules", Leaves(type, 4));
        Assert.Equal("", b.CallText("Employee_LeaveRulesNew", "SaveEmployeeLeaveRules", "4", "10"));
        // A three-day leave against a rule of 10 leaves 7.
        Assert.Equal("", b.CallText("StaffLeaves", "InsUpdtEmpLeave", 0, 4, type, "02/02/2026", "04/02/2026", ""));
        string leaves = Leaves(type, 4);
        Assert.Contains(Totals(10, 3, 7), leaves);
        int slno = int.Parse(Regex.Match(leaves, @"_onDeleteClick\((\d+)\)").Groups[1].Value);
        // Editing by the id from the delete link keeps a single row. The L flag takes half a day
        // off, so two days count 1.5, just as F turns four days into 3.5 further down.
        Assert.Equal("", b.CallText("StaffLeaves", "InsUpdtEmpLeave", slno, 4, type, "02/02/2026", "03/02/2026", "L"));
        leaves = Leaves(type, 4);
        Assert.Contains("<td>02/02/2026</td><td>03/02/2026</td><td>1.5</td><td>L</td>", leaves);
        Assert.Contains(Totals(10, 1.5, 8.5), leaves);
        Assert.Contains("No Leaves Applied Yet.", Leaves(type, 4, 2027));
        Assert.Equal("", b.CallText("StaffLeaves", "InsUpdtEmpLeave", 0, 4, type, "28/01/2026", "28/01/2026", ""));
        // The earlier leave, although added last, is listed first.
        Assert.Matches("<td>28/01/2026</td>.*<td>02/02/2026</td>", Leaves(type, 4));
        Assert.Equal("", b.CallText("StaffLeaves", "DeleteStaffLeave", slno, 4, type));
        // With the edited leave gone, only the one-day leave remains: 1 used and 9 left.
        Assert.Contains(Totals(10, 1, 9), Leaves(type, 4));
    }

    [Fact]
    public void LeaveTypeSavedFromTheStaffLeavesPanelJoinsItsLists()
    {
        using Chrome c = new Chrome(site, "E001", "staffleaves.aspx");
        // The first tab holds the leave-type panel. Saving it empty shows an error instead.
        c.Page.ClickAsync("li.litabs").Wait();
        c.Page.ClickAsync("#btnSaveLeaveType").Wait();
        Assert.Equal("Enter the leave and its short name", c.Eval<string>("$('#leaveCount:visible').text()"));
        c.Page.TypeAsync("#txtleavename", "panel leave").Wait();
        c.Page.TypeAsync("#txtleaveShortname", "PNL").Wait();
        // The name typed in lower case comes back title-cased in the list, and the count beside
        // the list matches its number of options.
        c.Run("$('#btnSaveLeaveType').click()", "$('#ddlLeaveType option:contains(Panel Leave)').length == 1");
        Assert.Equal(c.Eval<int>("$('#ddlLeaveType option').length").ToString(), c.Eval<string>("$('#spanleavetypescount').text()"));
        // The same name with another short name is refused, and the stored type still reads PNL
        // with fixed values in its other fields.
        c.Run("$('#txtleavename').val('Panel Leave'); $('#txtleaveShortname').val('PL'); $('#btnSaveLeaveType').click()", "$('#leaveCount').text() == 'Leave already exists.'");
        Assert.Contains("'Panel Leave','PNL','P','N', '0', 'N', 'N'", b.CallText("Employee_LeavesMaster", "getLeaveTypes", true, true));
    }

    [Fact]
    public void StaffLeavesFilterChoosesTheDepartmentAndTheMonthOfTheLeaves()
    {
        // Employee 4 gets two leaves, in months 11 and 12 of this year.
        int type = NewLeaveType("Filter Leave", "N"), year = System.DateTime.Now.Year;
        Assert.Equal("", b.CallText("StaffLeaves", "InsUpdtEmpLeave", 0, 4, type, "09/11/" + year, "10/11/" + year, ""));
        Assert.Equal("", b.CallText("StaffLeaves", "InsUpdtEmpLeave", 0, 4, type, "07/12/" + year, "08/12/" + year, ""));
        using Chrome c = new Chrome(site, "E001", "staffleaves.aspx");
        c.Page.ClickAsync("li.litabs:nth-child(3)").Wait();
        c.Page.SelectAsync("#ddldepartment", "3").Wait();
        c.Page.SelectAsync("#ddlmonthfilter", "11").Wait();
        c.Run("$('#ddlLeaveType').val(" + type + "); $('input[value=Search]').click()", "$('#ddlEmployees option[value=4]').length == 1");
        Assert.Equal("3", c.Eval<string>("$(ddlDept).val()"));
        c.Page.ClickAsync("#ddlEmployees option[value='4']").Wait();
        c.Page.WaitForExpressionAsync("$('#TblEmpLeaves').length == 1").Wait();
        // Only the month-11 leave shows while the month filter is on 11. Month 0 brings back both.
        string list = c.Eval<string>("$('#TblEmpLeaves').text()");
        Assert.Contains("09/11/" + year, list);
        Assert.DoesNotContain("07/12/" + year, list);
        c.Page.SelectAsync("#ddlmonthfilter", "0").Wait();
        c.Run("$('input[value=Search]').click()", "$('#TblEmpLeaves').text().indexOf('07/12/" + year + "') > 0");
    }

    [Fact]
    public void StaffLeavesDownloadsTheMonthsLeavesAndAnEmptyTemplate()
    {
        int type = NewLeaveType("Download Leave", "N");
        Assert.Equal("", b.CallText("StaffLeaves", "InsUpdtEmpLeave", 0, 3, type, "17/11/2026", "18/11/2026", "L"));
        Assert.Equal("", b.CallText("StaffLeaves", "InsUpdtEmpLeave", 0, 3, type, "01/12/2026", "01/12/2026", ""));
        // This is the data download for department 2, month 11: an Excel sheet with one row per
        // leave, including its counted days and its flag.
        HttpResponseMessage r = b.Response("staffleaves.aspx?download=data&dept=2&month=11&year=2026");
        Assert.Equal("application/vnd.ms-excel", r.Content.Headers.ContentType.MediaType);
        string data = r.Content.ReadAsStringAsync().Result;
        Assert.Contains("<tr><td>E003</td><td>Chitra Menon</td><td>Download Leave</td><td>17/11/2026</td><td>18/11/2026</td><td>1.5</td><td>L</td></tr>", data);
        Assert.DoesNotContain("01/12/2026", data);
        // Department 0 with month 0 takes every leave of the year.
        Assert.Contains("01/12/2026", b.Get("staffleaves.aspx?download=data&dept=0&month=0&year=2026"));
        System.DateTime now = System.DateTime.Now, last = now.AddMonths(-1);
        // Both leaves run from the 20th to the 21st. "21" plus Substring(2) keeps the month and
        // year, so 20/MM/yyyy becomes 21/MM/yyyy.
        string thisMonth = "20/" + now.Month.ToString("00") + "/" + now.Year, lastMonth = "20/" + last.Month.ToString("00") + "/" + last.Year;
        Assert.Equal("", b.CallText("StaffLeaves", "InsUpdtEmpLeave", 0, 3, type, thisMonth, "21" + thisMonth.Substring(2), ""));
        Assert.Equal("", b.CallText("StaffLeaves", "InsUpdtEmpLeave", 0, 3, type, lastMonth, "21" + lastMonth.Substring(2), ""));
        using (Chrome c = new Chrome(site, "E001", "staffleaves.aspx"))
        {
            // Waiting starts before the click so the icon's request is not missed. b then fetches
            // that URL to read the sheet.
            System.Threading.Tasks.Task<PuppeteerSharp.IRequest> icon = c.Page.WaitForRequestAsync(q => q.Url.Contains("download=data"));
            c.Page.ClickAsync(".downloaddataimage").Wait();
            data = b.Get(icon.Result.Url);
        }
        // The icon downloads the current month only.
        Assert.Contains(thisMonth, data);
        Assert.DoesNotContain(lastMonth, data);
        string template = b.Get("staffleaves.aspx?download=template");
        Assert.Contains("<th>Emp.Code</th>", template);
        // The template has the headings and no rows.
        Assert.DoesNotContain("<td>", template);
    }

    [Fact]
    public void LeaveDaysLeaveOutSundaysAndHolidaysUnlessTheTypeIncludesThem()
    {
        int working = NewLeaveType("Earned Leave", "N"), inclusive = NewLeaveType("Maternity Leave", "Y");
        // Sat 24 Jan 2026 to Tue 27 Jan: Sunday the 25th, Republic Day on the 26th
        Assert.Equal("", b.CallText("StaffLeaves", "InsUpdtEmpLeave", 0, 4, working, "24/01/2026", "27/01/2026", ""));
        Assert.Equal("", b.CallText("StaffLeaves", "InsUpdtEmpLeave", 0, 4, inclusive, "24/01/2026", "27/01/2026", "F"));
        // Four days less the Sunday and the holiday leaves 2 for a type that skips them. The
        // inclusive type counts all four, less half a day for F.
        Assert.Contains("<td>24/01/2026</td><td>27/01/2026</td><td>2</td>", Leaves(working, 4));
        Assert.Contains("<td>24/01/2026</td><td>27/01/2026</td><td>3.5</td><td>F</td>", Leaves(inclusive, 4));
        // A span that holds only the Sunday and the holiday has no days to count and is refused.
        Assert.Equal("No leave days from 25/01/2026 to 26/01/2026", b.CallText("StaffLeaves", "InsUpdtEmpLeave", 0, 4, working, "25/01/2026", "26/01/2026", ""));
        Assert.Equal("Can't apply leave for different years", b.CallText("StaffLeaves", "InsUpdtEmpLeave", 0, 4, working, "30/12/2026", "02/01/2027", ""));
    }

    [Fact]
    public void NamesWithMarkupShowAsTextInTheLeaveLists()
    {
        site.AddNamesWithMarkup();
        const string name = "Rao &amp; &lt;Sons&gt;";
        // Every list showing staff names encodes the seeded markup, and so does the designation
        // list.
        Assert.Contains(name + " ( E&lt;2&gt; )</option>", b.CallText("Employee_StaffLeavesNew", "LoadEmployees", 2, "A"));
        Assert.Contains(name + " ( E&lt;2&gt; ) </td>", b.CallText("Employee_LeaveRulesNew", "getEmployees", 2, "T"));
        Assert.Contains(">" + name, b.CallText("Employee_setcompleave", "FillStaff", 2));
        Assert.Contains(name + " ( E&lt;2&gt; )</option>", b.CallText("StaffLeaves", "LoadEmployees", 10, 2));
        Assert.Contains("<option value='10'>Lab &lt;Asst&gt;</option>", b.CallText("StaffLeaves", "LoadDesignations", "T"));
    }

    [Fact]
    public void CompensationDayRecordedOnItsPageIsTakenAsCompensationLeave()
    {
        Assert.Contains("Ajax.Employee_setcompleave", b.Get("setcompleave.aspx"));
        Assert.Contains("Chitra Menon", b.CallText("Employee_setcompleave", "FillStaff", 2));
        // Two compensation days are recorded for employee 3. Recording the same day again returns
        // a code instead of an empty string.
        Assert.Equal("", b.CallText("Employee_setcompleave", "SaveLeave", 3, "01/11/2026"));
        Assert.Equal("", b.CallText("Employee_setcompleave", "SaveLeave", 3, "08/11/2026"));
        Assert.Equal("2627", b.CallText("Employee_setcompleave", "SaveLeave", 3, "08/11/2026"));
        Assert.Contains("onDeleteClick('01-Nov-2026')", b.CallText("Employee_setcompleave", "FillEmployeeLeaves", 3, true));
        // Type 1000 is compensation leave, and its total is the 2 recorded days.
        Assert.Contains(">2</label>", Leaves(1000, 3));
        Assert.Equal("Only 2 compensation days are available", b.CallText("StaffLeaves", "InsUpdtEmpLeave", 0, 3, 1000, "09/11/2026", "11/11/2026", ""));
        // Taking one day uses up the earlier recorded day, which drops out of the deletable list
        // while the later day stays in it.
        Assert.Equal("", b.CallText("StaffLeaves", "InsUpdtEmpLeave", 0, 3, 1000, "10/11/2026", "10/11/2026", ""));
        string days = b.CallText("Employee_setcompleave", "FillEmployeeLeaves", 3, true);
        Assert.DoesNotContain("onDeleteClick('01-Nov-2026')", days);
        Assert.Contains("onDeleteClick('08-Nov-2026')", days);
        // A used day can't be deleted. The unused one can, and the total then reads 0.
        Assert.Equal("A compensation leave has used this day", b.CallText("Employee_setcompleave", "DeleteLeave", 3, "01-Nov-2026"));
        Assert.Equal("", b.CallText("Employee_setcompleave", "DeleteLeave", 3, "08-Nov-2026"));
        string leave = Leaves(1000, 3);
        Assert.Contains("Total Leaves &nbsp;:&nbsp;0 ", leave);
        int slno = int.Parse(Regex.Match(leave, @"_onDeleteClick\((\d+)\)").Groups[1].Value);
        // Deleting the leave frees the day it used, so that day is deletable again.
        Assert.Equal("", b.CallText("StaffLeaves", "DeleteStaffLeave", slno, 3, 1000));
        Assert.Contains("onDeleteClick('01-Nov-2026')", b.CallText("Employee_setcompleave", "FillEmployeeLeaves", 3, true));
    }
}
