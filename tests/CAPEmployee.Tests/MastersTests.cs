/*
 * Tests the designation and leave-type masters: adding, editing and deleting through their Ajax
 * methods, and the refusals for taken names and for a designation in use. In a real browser, an
 * apostrophe must reach the edit form intact, and an unsigned visitor must be sent to sign in.
 * DesignationId and the leave-type patterns read ids out of the edit links in the listing HTML.
 */
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class MastersTests
{
    readonly SiteFixture fixture;
    readonly Browser b;
    public MastersTests(SiteFixture site) { fixture = site; b = new Browser(site); }

    string Designations() => b.CallText("designations", "FillDesignations", true, true, true);

    int DesignationId(string name) =>
        int.Parse(Regex.Match(Designations(), @"OnDesignationEditClick\((\d+),&#39;" + name + "&#39;").Groups[1].Value);

    [Fact]
    public void DesignationIsAddedEditedAndDeletedFromItsPage()
    {
        Assert.Contains("Ajax.designations", b.Get("designations.aspx"));
        Assert.Equal("", b.CallText("designations", "SaveDesignation", 0, "lab assistant", "A", "5", "N"));
        // Names are saved title-cased, so lab assistant is found as Lab Assistant.
        int id = DesignationId("Lab Assistant");
        Assert.Equal("", b.CallText("designations", "SaveDesignation", id, "senior lab assistant", "H", "0", "Y"));
        Assert.Contains("OnDesignationEditClick(" + id + ",&#39;Senior Lab Assistant&#39;,&#39;H&#39;,0,&#39;Y&#39;)", Designations());
        Assert.Equal("", b.CallText("designations", "DeleteDesignation", id));
        Assert.DoesNotContain("Senior Lab Assistant", Designations());
    }

    [Fact]
    public void DesignationNameThatExistsOrOneInUseIsRefused()
    {
        // Name checks ignore case. PROFESSOR clashes with Professor when added, and professor
        // clashes when Clerk is renamed to it, each refusal returning a different code.
        Assert.Equal("2627", b.CallText("designations", "SaveDesignation", 0, "PROFESSOR", "T", "2", "N"));
        Assert.Equal("2601", b.CallText("designations", "SaveDesignation", DesignationId("Clerk"), "professor", "A", "4", "N"));
        // Professor is in use, so deleting it is refused and it stays listed.
        Assert.Equal("547", b.CallText("designations", "DeleteDesignation", DesignationId("Professor")));
        Assert.Contains("Professor", Designations());
    }

    string LeaveTypes() => b.CallText("Employee_LeavesMaster", "getLeaveTypes", true, true);

    [Fact]
    public void LeaveTypeIsAddedEditedAndDeletedFromItsPage()
    {
        Assert.Contains("Ajax.Employee_LeavesMaster", b.Get("LeavesMaster.aspx"));
        Assert.Equal("", b.CallText("Employee_LeavesMaster", "SaveLeaveTypes", 0, "study leave", "STL", "3", "P", "N", "Y", "N"));
        // The edit link orders the fields differently from the save call: the 3, sent before P and
        // N, appears after them.
        Match m = Regex.Match(LeaveTypes(), @"OnLeaveTypeEditClick\((\d+),'Study Leave','STL','P','N', '3', 'Y', 'N' \)");
        Assert.True(m.Success);
        int id = int.Parse(m.Groups[1].Value);
        Assert.Equal("", b.CallText("Employee_LeavesMaster", "SaveLeaveTypes", id, "study leave", "SDL", "4", "U", "Y", "N", "Y"));
        Assert.Contains("OnLeaveTypeEditClick(" + id + ",'Study Leave','SDL','U','Y', '4', 'N', 'Y' )", LeaveTypes());
        // A taken name is refused even when every other field differs.
        Assert.Equal("2627", b.CallText("Employee_LeavesMaster", "SaveLeaveTypes", 0, "Study Leave", "X", "0", "P", "N", "N", "N"));
        Assert.Equal("", b.CallText("Employee_LeavesMaster", "DeleteLeaveType", id));
        Assert.DoesNotContain("Study Leave", LeaveTypes());
    }

    [Fact]
    public void LeaveTypeWithAnApostropheOpensForEditing()
    {
        Assert.Equal("", b.CallText("Employee_LeavesMaster", "SaveLeaveTypes", 0, "doctor's leave", "D'L", "2", "P", "N", "N", "N"));
        using (Chrome c = new Chrome(fixture, "E001", "LeavesMaster.aspx"))
        {
            c.Run("$('#tblLeaveTypes tr:contains(Doctor) .spanLink:contains(Edit)').click()", "$('#txtLName').val() != ''");
            // The edit form receives the name and short name with their apostrophes intact.
            Assert.Equal("Doctor's Leave|D'L|2", c.Eval<string>("$('#txtLName').val() + '|' + $('#txtLSName').val() + '|' + $('#txtHODLimit').val()"));
        }
        // The type is deleted again so that the shared leave-type list is as it was.
        Assert.Equal("", b.CallText("Employee_LeavesMaster", "DeleteLeaveType", int.Parse(Regex.Match(LeaveTypes(), @"OnLeaveTypeEditClick\((\d+),'Doctor").Groups[1].Value)));
    }

    [Fact]
    public void CompensationLeaveIsListedButNotEditable()
    {
        string list = LeaveTypes();
        Assert.Contains("Compensation Leave", list);
        Assert.DoesNotContain("OnLeaveTypeEditClick(1000", list);
    }

    [Fact]
    public void PagesSendAVisitorWhoHasNotSignedInToSignIn()
    {
        Browser anonymous = new Browser(fixture, null);
        // A visitor who has not signed in gets the sign-in page, which asks for the employee code.
        Assert.Contains("Employee code", anonymous.Get("designations.aspx"));
    }
}
