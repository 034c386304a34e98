/*
 * Drives the assignment pages as employee E002. It lists the designations and staff below that
 * employee, gives work to chosen staff, flips and deletes that work per staff member, and
 * downloads its files. Files to attach are first written to the assigner's waiting folder, which
 * saveAssignments empties. The assignment id scraped from showDetails then feeds changeStatus,
 * deleteAssignments and downloadFile.aspx. Further tests cover response files, the page's buttons
 * in a real browser, and markup in names.
 */
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// xUnit runs the classes of one collection one after another, and these tests write to shared
/// folders and tables.
/// </summary>
[Collection("site")]
public class AssignmentsTests
{
    readonly SiteFixture site;
    readonly Browser b;
    public AssignmentsTests(SiteFixture site) { this.site = site; b = new Browser(site, "E002"); }

    /// <summary>
    /// These are paths under the site's src folder, where these tests put waiting files and
    /// response files.
    /// </summary>
    static string Folder(string name) => Path.Combine(SiteFixture.Root, "src", name);

    // The files waiting for an employee's next assignment: their own folder, emptied first.
    static string Waiting(int empId)
    {
        string folder = Folder("tmpAttachments/" + empId);
        // Without this delete, files left over from another test would be attached to the next
        // assignment and throw off its file count.
        if (Directory.Exists(folder)) Directory.Delete(folder, true);
        return Directory.CreateDirectory(folder).FullName;
    }

    string Details(string code) => b.CallText("Employee_Assignments", "showDetails", code);

    /// <summary>
    /// The header and the body are joined with a bar, so one Assert.Equal checks both the name the
    /// file is sent under and its contents.
    /// </summary>
    static string Download(HttpResponseMessage r) => string.Join("", r.Content.Headers.GetValues("Content-Disposition")) + "|" + r.Content.ReadAsStringAsync().Result;

    [Fact]
    public void WorkIsAssignedToLowerStaffFollowedUpAndItsFilesDownload()
    {
        Assert.Contains("Ajax.Employee_Assignments", b.Get("Assignments.aspx"));
        // E002 sees only the designations below its own. The "> Professor<" form keeps "Assistant
        // Professor" from matching the Professor check.
        string desigs = b.CallText("Employee_Assignments", "showDesignations");
        Assert.Contains("Assistant Professor", desigs);
        Assert.DoesNotContain("Principal", desigs);
        Assert.DoesNotContain("> Professor<", desigs);
        string staff = b.CallText("Employee_Assignments", "showstaff", new[] { "3 " });
        Assert.Contains("title = 'E003'", staff);
        Assert.Contains("title = 'E004'", staff);
        string name = "syllabus" + System.Guid.NewGuid().ToString("N") + ".txt";   // the folders outlive a test's database
        // Employee 1's folder also gets a file, to show that the save takes only the assigner's
        // waiting files.
        string mine = Waiting(2), others = Waiting(1);
        File.WriteAllText(Path.Combine(mine, name), "unit one");
        File.WriteAllText(Path.Combine(mine, "marks" + name), "all passed");
        File.WriteAllText(Path.Combine(others, name), "another employee's");
        Assert.Equal("Assigned to 2 staff", b.CallText("Employee_Assignments", "saveAssignments", "Review the syllabus", new[] { "E003", "E004" }));
        Assert.Empty(Directory.GetFiles(mine));
        Assert.Single(Directory.GetFiles(others));
        string details = Details("E003");
        Assert.Contains("Review the syllabus", details);
        string aid = Regex.Match(details, "name = ' (\\d+)'").Groups[1].Value;
        // The count of 2 is the syllabus file plus its marks copy.
        Assert.Contains("<a href='downloadFile.aspx?aid=" + aid + "'>2 file(s)</a>", details);
        // The id is sent as a space-led, comma-ended list together with the staff code. Each call
        // flips that one staff member's status, so a second call reopens it while E004 stays Open
        // throughout.
        Assert.Equal("E003", b.CallText("Employee_Assignments", "changeStatus", " " + aid + ",", "E003"));
        Assert.Contains("Closed", Details("E003"));
        Assert.Contains("Open", Details("E004"));
        Assert.Equal("E003", b.CallText("Employee_Assignments", "changeStatus", " " + aid + ",", "E003"));
        Assert.Contains("Open", Details("E003"));
        // Calls from E001, who did not give the work, change nothing: E003's copy still reads Open
        // after both the toggle and the delete.
        Browser other = new Browser(site, "E001");
        other.CallText("Employee_Assignments", "changeStatus", " " + aid + ",", "E003");
        other.CallText("Employee_Assignments", "deleteAssignments", " " + aid + ",", "E003");
        Assert.Contains("Open", Details("E003"));

        string list = b.Get("downloadFile.aspx?aid=" + aid);
        Assert.Contains(">" + name + "_" + aid + "_", list);
        // The stored name carries the id after the original name. 8 matches the eight characters
        // of "unit one".
        Assert.Contains("<td>8</td>", list);
        // The postback target comes from the link whose text is the file name. Its quotes arrive
        // HTML-encoded as &#39;.
        string target = Regex.Match(list, "__doPostBack\\(&#39;([^&]+)&#39;,&#39;&#39;\\)\">" + name).Groups[1].Value;
        // The file is sent under its original name, without the id suffix.
        Assert.Equal("filename=" + name + "|unit one", Download(b.PostBack("downloadFile.aspx?aid=" + aid, target)));

        Assert.Equal("E003", b.CallText("Employee_Assignments", "deleteAssignments", " " + aid + ",", "E003"));
        Assert.Contains("No Assignments for selected employee.", Details("E003"));
        Assert.Contains("Review the syllabus", Details("E004"));

        // Deleted, its number is not given again: the same waiting files go under a new one.
        b.CallText("Employee_Assignments", "deleteAssignments", " " + aid + ",", "E004");
        File.WriteAllText(Path.Combine(mine, name), "unit two");
        File.WriteAllText(Path.Combine(mine, "marks" + name), "all passed");
        Assert.Equal("Assigned to 1 staff", b.CallText("Employee_Assignments", "saveAssignments", "Review it again", new[] { "E004" }));
        Assert.Empty(Directory.GetFiles(mine));
        Assert.DoesNotContain("name = ' " + aid + "'", Details("E004"));
    }

    [Fact]
    public void ResponseFilesDownloadAndAnIdWithNoFilesListsNone()
    {
        // A response file is listed through its ResponseAttachments row. Its stored name carries
        // the response id 7 after the original name.
        File.WriteAllText(Folder("Employee/Responses/answer.txt_7_1"), "done");
        site.Sql("INSERT INTO ResponseAttachments VALUES (7, 'answer.txt_7_1')");
        string list = b.Get("downloadAttachment.aspx?rid=7");
        Assert.Contains(">answer.txt_7_1</a>", list);
        string target = Regex.Match(list, "__doPostBack\\(&#39;([^&]+)&#39;").Groups[1].Value;
        // The download is named answer.txt, with the _7_1 tail of the stored name dropped.
        Assert.Equal("filename=answer.txt|done", Download(b.PostBack("downloadAttachment.aspx?rid=7", target)));
        // Ids that have no rows give a page without any download link.
        Assert.DoesNotContain("LinkButton1", b.Get("downloadAttachment.aspx?rid=8"));
        Assert.DoesNotContain("LinkButton1", b.Get("downloadFile.aspx?aid=999"));
    }

    [Fact]
    public void AssignmentButtonsRunTheirStepsAndAnAssignWithNoStaffTickedIsRefused()
    {
        string name = "notes" + System.Guid.NewGuid().ToString("N") + ".txt";
        string waiting = Path.Combine(Waiting(2), name);
        File.WriteAllText(waiting, "chapter two");
        using Chrome c = new Chrome(site, "E002", "Assignments.aspx");
        c.Page.ClickAsync("#tblDesignations input[title^='4']").Wait();
        // Ticking designation 4 and pressing btnSave3 brings up the staff table, and the test
        // waits for it before going on.
        c.Run("$('#btnSave3').click()", "$('#tblStaff').length == 1");
        c.Page.TypeAsync("textarea", "Prepare the notes").Wait();
        c.Page.ClickAsync("input[value=Assign]").Wait();
        Assert.Equal("Please select atleast one employee from the list..!", c.Eval<string>("$('#spanError').text()"));
        // A refused assign leaves the waiting file in place.
        Assert.True(File.Exists(waiting));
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
        // A successful assign clears the text and takes the waiting file.
        Assert.False(File.Exists(waiting));
        Assert.Contains("Prepare the notes", Details("E005"));
    }

    [Fact]
    public void NamesAndAssignmentsWithMarkupShowAsText()
    {
        site.AddNamesWithMarkup();
        string staff = b.CallText("Employee_Assignments", "showstaff", new[] { "10" });
        // The code and name seeded with markup come back HTML-encoded, in the title as well as in
        // the text.
        Assert.Contains("title = 'E&lt;2&gt;'", staff);
        Assert.Contains(">Rao &amp; &lt;Sons&gt;</span>", staff);
        Assert.Equal("Assigned to 1 staff", b.CallText("Employee_Assignments", "saveAssignments", "Mark <b> & <i>", new[] { "E<2>" }));
        string details = Details("E<2>");
        Assert.Contains(">Mark &lt;b&gt; &amp; &lt;i&gt;</td>", details);
        Assert.Contains("title = 'E&lt;2&gt;'/></td></tr>", details);
    }
}
