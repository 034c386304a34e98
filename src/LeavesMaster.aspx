<%@ Page Title="Leave Types" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    CodeBehind="LeavesMaster.aspx.cs" Inherits="Employee_LeavesMaster" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <table width="75%" cellpadding="2" cellspacing="0" align="center" id="tblLeaveForm">
        <tr><td class="txtBoldStyle">Leave</td><td><input type="text" id="txtLName" maxlength="50" /></td>
            <td class="txtBoldStyle">Short Name</td><td><input type="text" id="txtLSName" maxlength="10" /></td></tr>
        <tr><td class="txtBoldStyle">Type</td><td><select id="ddlLType"><option value="P">Paid</option><option value="U">Unpaid</option></select></td>
            <td class="txtBoldStyle">HOD Limit (days)</td><td><input type="text" id="txtHODLimit" value="0" maxlength="3" /></td></tr>
        <tr><td colspan="4">
            <label><input type="checkbox" id="chkIncludePH" />Include Sundays and holidays</label>
            <label><input type="checkbox" id="chkCheckEligibility" />Check eligibility</label>
            <label><input type="checkbox" id="chkUploadDocs" />Upload documents</label></td></tr>
        <tr><td colspan="2"><input type="hidden" id="hfLId" value="0" />
            <input type="button" value="Save" class="buttonStyle" onclick="OnLeaveTypeSave()" />
            <input type="button" value="New" class="buttonStyle" onclick="OnLeaveTypeNew()" /></td>
            <td colspan="2" class="errorStyle" id="tdLeaveError"></td></tr>
    </table>
    <div id="divLeaveTypes" style="margin-top:10px"></div>
    <script type="text/javascript">
        function OnLoad() {
            GetPermissions();
            Ajax.Employee_LeavesMaster.getLeaveTypes(_allowEdit, _allowDelete, function (res) { $("#divLeaveTypes").html(res.value); }, OnFailure);
        }
        function YesNo(id) {
            return $("#" + id).prop("checked") ? "Y" : "N";
        }
        function OnLeaveTypeNew() {
            $("#hfLId").val("0");
            $("#txtLName, #txtLSName").val("");
            $("#txtHODLimit").val("0");
            $("#ddlLType").val("P");
            $("#tblLeaveForm input:checkbox").prop("checked", false);
            $("#tdLeaveError").html("");
            $("#txtLName").focus();
        }
        function OnLeaveTypeEditClick(LId, LName, LSName, LType, IncludePH, HODLimit, CheckEligibility, UploadDocs) {
            OnLeaveTypeNew();
            $("#hfLId").val(LId);
            $("#txtLName").val(LName);
            $("#txtLSName").val(LSName);
            $("#ddlLType").val(LType);
            $("#txtHODLimit").val(HODLimit);
            $("#chkIncludePH").prop("checked", IncludePH == "Y");
            $("#chkCheckEligibility").prop("checked", CheckEligibility == "Y");
            $("#chkUploadDocs").prop("checked", UploadDocs == "Y");
        }
        function OnLeaveTypeSave() {
            var name = $.trim($("#txtLName").val()), shortName = $.trim($("#txtLSName").val()), limit = $.trim($("#txtHODLimit").val());
            if (name == "" || shortName == "")
                return $("#tdLeaveError").html("Enter the leave and its short name");
            if (!/^\d+$/.test(limit))
                return $("#tdLeaveError").html("HOD limit must be a number of days");
            Ajax.Employee_LeavesMaster.SaveLeaveTypes($("#hfLId").val(), name, shortName, limit, $("#ddlLType").val(),
                YesNo("chkIncludePH"), YesNo("chkCheckEligibility"), YesNo("chkUploadDocs"), OnLeaveTypeSaveSuccess, OnFailure);
        }
        function OnLeaveTypeSaveSuccess(res) {
            if (res.value == "") {
                OnLeaveTypeNew();
                $("#tdLeaveError").html("Saved successfully");
                OnLoad();
            }
            else
                $("#tdLeaveError").html(res.value == "2627" ? "Leave already exists." : res.value);
        }
        function OnLeaveTypeDeleteClick(LId) {
            if (!confirm("Delete this leave type?"))
                return;
            Ajax.Employee_LeavesMaster.DeleteLeaveType(LId, function (res) {
                if (res.value == "")
                    OnLoad();
                else
                    popup.Alert(res.value == "547" ? "Cannot delete record as the records are in use" : res.value, "Information", 350, 60);
            }, OnFailure);
        }
    </script>
</asp:Content>
