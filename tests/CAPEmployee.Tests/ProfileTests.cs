using Xunit;

[Collection("site")]
public class ProfileTests
{
    readonly SiteFixture site;
    public ProfileTests(SiteFixture site) { this.site = site; }

    [Fact]
    public void EmployeeSeesTheirProfileWithLeavesPayslipsAndExperienceTotals()
    {
        Browser b = new Browser(site, "E002");
        Assert.Contains("onBodyLoad(&#39;E002&#39;,2)", b.Get("employeeprofile.aspx"));
        Assert.Equal("", b.CallText("Employee_StaffLeavesNew", "InsUpdtEmpLeave", 0, 2, "14/12/2026", "15/12/2026"));
        Assert.Equal("", b.CallText("Employee_employeesalary", "SaveEmpSalHeads", "2,", "1,2,", "42000,0,|", "0,10,|"));
        b.CallText("Employee_EmployeePayslip", "GeneratePaySlip", 2026, 12, "0", "-All-", "2", true, "A");
        site.Sql("INSERT INTO EmployeeExperience (EmployeeId, serialno, teachingexperience, researchexperience) VALUES (2, 3, '2.10', '0.00')");
        string profile = b.CallText("Employee_employeeprofile", "ShowEmployeeProfile", "E002");
        foreach (string part in new[] { "Bala Krishnan", "<td class='cellBorder'>14/12/2026</td><td class='cellBorder'>15/12/2026</td><td class='cellBorder'>2</td>",
            "<td class='cellBorder'>Dec 2026</td><td class='cellBorder'>42000.00</td><td class='cellBorder'>4200.00</td><td class='cellBorder'>46200.00</td>",
            "Data Structures", "Introduction to Algorithms", "M.E.", "Lakshmi", "/Images/nophoto.gif" })
            Assert.Contains(part, profile);
        // teaching 3.08 + 2.06 + 2.10 and research 1.05 + 0.09, months carried into years
        Assert.Contains("<td align='center' class='cellBorder'>2.10</td>", profile);
        Assert.Contains("<td class='cellBorder' align='right'><b>9.00</b></td><td class='cellBorder' align='right'><b>2.02</b></td>", profile);
        Assert.Contains("<td class='cellBorder' colspan='2' align='center'><b>11.02</b></td>", profile);
    }

    [Fact]
    public void AnotherEmployeesProfileOpensByCodeAndAnUnknownCodeIsRefused()
    {
        Browser b = new Browser(site);
        Assert.Contains("onBodyLoad(&#39;E004&#39;,1,true)", b.Get("employeeprofile.aspx?ecode=E004"));
        string profile = b.CallText("Employee_employeeprofile", "ShowEmployeeProfile", "E004");
        Assert.Contains("Dev Patel", profile);
        Assert.DoesNotContain("Total Experience", profile);
        Assert.Equal("<span class='style24'>Invalid employee code</span>", b.CallText("Employee_employeeprofile", "ShowEmployeeProfile", "E999"));
    }
}
