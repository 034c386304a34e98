using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class AssignmentsTests
{
    readonly SiteFixture site;
    readonly Browser b;
    public AssignmentsTests(SiteFixture site) { this.site = site; b = new Browser(site, "E002"); }

    static string Folder(string name) => Path.Combine(SiteFixture.Root, "src", name);

    string Details(string code) => b.CallText("Employee_Assignments", "showDetails", code);

    static string Download(HttpResponseMessage r) => string.Join("", r.Content.Headers.GetValues("Content-Disposition")) + "|" + r.Content.ReadAsStringAsync().Result;

    [Fact]
    public void WorkIsAssignedToLowerStaffFollowedUpAndItsFilesDownload()
    {
        Assert.Contains("Ajax.Employee_Assignments", b.Get("Assignments.aspx"));
        string desigs = b.CallText("Employee_Assignments", "showDesignations");
        Assert.Contains("Assistant Professor", desigs);
        Assert.DoesNotContain("Principal", desigs);
        Assert.DoesNotContain("> Professor<", desigs);
        string staff = b.CallText("Employee_Assignments", "showstaff", new[] { "3 " });
        Assert.Contains("title = 'E003'", staff);
        Assert.Contains("title = 'E004'", staff);
        string name = "syllabus" + System.Guid.NewGuid().ToString("N") + ".txt";   // the folders outlive a test's database
        foreach (string old in Directory.GetFiles(Folder("tmpAttachments"))) File.Delete(old);
        File.WriteAllText(Folder("tmpAttachments/" + name), "unit one");
        File.WriteAllText(Folder("tmpAttachments/marks" + name), "all passed");
        Assert.Equal("Assigned to 2 staff", b.CallText("Employee_Assignments", "saveAssignments", "Review the syllabus", new[] { "E003", "E004" }));
        Assert.Empty(Directory.GetFiles(Folder("tmpAttachments")));
        string details = Details("E003");
        Assert.Contains("Review the syllabus", details);
        string aid = Regex.Match(details, "name = ' (\\d+)'").Groups[1].Value;
        Assert.Contains("<a href='downloadFile.aspx?aid=" + aid + "'>2 file(s)</a>", details);
        Assert.Equal("E003", b.CallText("Employee_Assignments", "changeStatus", " " + aid + ",", "E003"));
        Assert.Contains("Closed", Details("E003"));
        Assert.Contains("Open", Details("E004"));
        Assert.Equal("E003", b.CallText("Employee_Assignments", "changeStatus", " " + aid + ",", "E003"));
        Assert.Contains("Open", Details("E003"));

        string list = b.Get("downloadFile.aspx?aid=" + aid);
        Assert.Contains(">" + name + "_" + aid + "_", list);
        Assert.Contains("<td>8</td>", list);
        string target = Regex.Match(list, "__doPostBack\\(&#39;([^&]+)&#39;,&#39;&#39;\\)\">" + name).Groups[1].Value;
        Assert.Equal("filename=" + name + "|unit one", Download(b.PostBack("downloadFile.aspx?aid=" + aid, target)));

        Assert.Equal("E003", b.CallText("Employee_Assignments", "deleteAssignments", " " + aid + ",", "E003"));
        Assert.Contains("No Assignments for selected employee.", Details("E003"));
        Assert.Contains("Review the syllabus", Details("E004"));
    }

    [Fact]
    public void ResponseFilesDownloadAndAnIdWithNoFilesListsNone()
    {
        File.WriteAllText(Folder("Employee/Responses/answer.txt_7_1"), "done");
        site.Sql("INSERT INTO ResponseAttachments VALUES (7, 'answer.txt_7_1')");
        string list = b.Get("downloadAttachment.aspx?rid=7");
        Assert.Contains(">answer.txt_7_1</a>", list);
        string target = Regex.Match(list, "__doPostBack\\(&#39;([^&]+)&#39;").Groups[1].Value;
        Assert.Equal("filename=answer.txt|done", Download(b.PostBack("downloadAttachment.aspx?rid=7", target)));
        Assert.DoesNotContain("LinkButton1", b.Get("downloadAttachment.aspx?rid=8"));
        Assert.DoesNotContain("LinkButton1", b.Get("downloadFile.aspx?aid=999"));
    }

    [Fact]
    public void AssignmentButtonsRunTheirStepsAndAnAssignWithNoStaffTickedIsRefused()
    {
        string name = "notes" + System.Guid.NewGuid().ToString("N") + ".txt";
        foreach (string old in Directory.GetFiles(Folder("tmpAttachments"))) File.Delete(old);
        File.WriteAllText(Folder("tmpAttachments/" + name), "chapter two");
        using Chrome c = new Chrome(site, "E002", "Assignments.aspx");
        c.Page.ClickAsync("#tblDesignations input[title^='4']").Wait();
        c.Run("$('#btnSave3').click()", "$('#tblStaff').length == 1");
        c.Page.TypeAsync("textarea", "Prepare the notes").Wait();
        c.Page.ClickAsync("input[value=Assign]").Wait();
        Assert.Equal("Please select atleast one employee from the list..!", c.Eval<string>("$('#spanError').text()"));
        Assert.True(File.Exists(Folder("tmpAttachments/" + name)));
        c.Page.ClickAsync("#btnCancel4").Wait();
        Assert.False(c.Eval<bool>("$('textarea').is(':visible')"));
        c.Page.ClickAsync("#btnSave4").Wait();
        Assert.Equal("Please select atleast one employee from the list..!", c.Eval<string>("$('#spanError').text()"));
        c.Page.ClickAsync("#btnCancel4").Wait();
        c.Page.ClickAsync("#tblStaff input[title='E005']").Wait();
        c.Page.ClickAsync("#btnSave4").Wait();
        c.Page.TypeAsync("textarea", "Prepare the notes").Wait();
        c.Run("$('td > #btnSave1').click()", "$('#result5').text() == 'Assigned to 1 staff'");
        Assert.Equal("", c.Eval<string>("$('textarea').val()"));
        Assert.False(File.Exists(Folder("tmpAttachments/" + name)));
        Assert.Contains("Prepare the notes", Details("E005"));
    }
}
