/*
 * Tests the certificate check-list: which certificates an employee handed in, on what day, and
 * whether as original or copy. It also covers reading them back, the acknowledgement text and the
 * per-department report. Save fills the later arguments of SaveEmployeeCheckList with an empty
 * string and arrays of nulls sized to the ids. Report always passes the same three departments and
 * picks one by id, or 0 for all of them.
 */
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class CheckListTests
{
    readonly SiteFixture site;
    readonly Browser b;
    public CheckListTests(SiteFixture site) { this.site = site; b = new Browser(site); }

    string Save(int empId, int[] ids, string[] dates, string[] types) =>
        b.CallText("Employee_EmployeCheckList", "SaveEmployeeCheckList", empId, ids, dates, types, "", new string[ids.Length], new string[ids.Length], new string[ids.Length]);

    string Report(int deptId) => b.CallText("Employee_rptempchecklist", "ShowReport", new[] { 1, 2, 3 }, new[] { "Administration", "Computer Science", "Mathematics" }, deptId);

    [Fact]
    public void CheckListSavedOnItsPageShowsAgainAndIsAcknowledged()
    {
        Assert.Contains("_onBodyLoad()", b.Get("EmployeCheckList.aspx"));
        Assert.Contains("<option value='5'>E005", b.CallText("Employee_EmployeCheckList", "FillEmployees", 1));
        site.AddNamesWithMarkup();
        // Seeded markup in the code and the name comes back encoded inside the option.
        Assert.Matches("<option value='40002'>E&lt;2&gt;[^<]*Rao &amp; &lt;Sons&gt;</option>", b.CallText("Employee_EmployeCheckList", "FillEmployees", 2));
        Assert.Contains("OnClickHeaderCheckBox('tblCertificates',1,this,null)", b.CallText("Employee_EmployeCheckList", "FillCertificates", true));
        // An empty reply means the save went through. O shows as Original and Z as Zerox.
        Assert.Equal("", Save(5, new[] { 1, 5 }, new[] { "02/11/2026", "03/11/2026" }, new[] { "O", "Z" }));
        // Saving certificate 5 again moves it to its new day. Certificate 1, absent from this
        // call, is left as it was, and the checks below rely on that.
        Assert.Equal("", Save(5, new[] { 5 }, new[] { "09/11/2026" }, new[] { "O" }));
        string list = b.CallText("Employee_EmployeCheckList", "ShowEmployeeList", 5);
        Assert.Contains("<td align='left'>SSC Certificate</td><td align='left'>02/11/2026</td><td align='left'>Original</td>", list);
        Assert.Contains("<td align='left'>Experience Certificate</td><td align='left'>09/11/2026</td><td align='left'>Original</td>", list);
        Assert.DoesNotContain("03/11/2026", list);
        string ack = b.CallText("Employee_EmployeCheckList", "ShowAcknowledge", "Esther Paul", "09/11/2026", new[] { "Experience Certificate" });
        Assert.Contains("Received from Esther Paul on 09/11/2026", ack);
        Assert.Contains("<li>Experience Certificate</li>", ack);
    }

    [Fact]
    public void ReportListsEachDepartmentsEmployeesWithOriginalOrCopy()
    {
        Assert.Contains("fillReport(", b.Get("rptempchecklist.aspx"));
        // Employee 4's copy of certificate 2 is what the Mathematics report shows below.
        Assert.Equal("", Save(4, new[] { 2 }, new[] { "05/11/2026" }, new[] { "Z" }));
        string all = Report(0), maths = Report(3);
        Assert.Contains("<tr class='reportHeading2WithBackground'><td colspan='5'>Administration</td></tr>", all);
        Assert.Contains("<td style='width:65%;' class='cellBorder'>Intermediate Certificate</td><td style='width:15%;' class='cellBorder'>Zerox</td><td class='cellBorder'>05/11/2026</td>", maths);
        Assert.DoesNotContain("Administration", maths);
        // An employee with no certificates still gets a report row, with a - cell.
        Assert.Matches("<td class='cellBorder'>E003</td>.*?<td valign='top' class='cellBorder'>-</td>", Report(2));
        Assert.Equal("<span class='style24'>No certificates received yet</span>", b.CallText("Employee_EmployeCheckList", "ShowEmployeeList", 3));
    }

    [Fact]
    public void StaffSeeTheirOwnDepartmentsReportWithTheListLocked()
    {
        using Chrome c = new Chrome(site, "E002", "rptempchecklist.aspx");
        c.Page.WaitForExpressionAsync("$('#tblReport').length == 1").Wait();
        // For E002 the department list starts on department 2 and is disabled, so the report shows
        // only that department.
        Assert.Equal("2", c.Eval<string>("$('select').val()"));
        Assert.True(c.Eval<bool>("$('select').prop('disabled')"));
        string report = c.Eval<string>("$('#divReport').text()");
        Assert.Contains("Computer Science", report);
        Assert.DoesNotContain("Administration", report);
    }
}
