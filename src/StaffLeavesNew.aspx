<%@ Page Title="Staff Leaves" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    CodeBehind="StaffLeavesNew.aspx.cs" Inherits="Employee_StaffLeavesNew" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <table width="80%" cellpadding="2" cellspacing="0">
        <tr><td style="width:15%">Department</td><td><asp:DropDownList ID="ddlDepartments" runat="server"></asp:DropDownList>
            <label><input type="radio" name="rbTOrN" value="T" checked="checked" onclick="FillEmployees()" />Teaching</label>
            <label><input type="radio" name="rbTOrN" value="N" onclick="FillEmployees()" />Non-teaching</label></td></tr>
        <tr><td>Employee</td><td><div id="divEmployees"></div></td></tr>
        <tr><td>From</td><td><input type="text" id="txtFrom" runat="server" /> To <input type="text" id="txtTo" runat="server" />
            <input type="hidden" id="hfLeaveId" value="0" />
            <input type="button" value="Save" class="buttonStyle" onclick="OnSaveClick()" />
            <input type="button" value="New" class="buttonStyle" onclick="OnNewClick()" />
            <span id="spnError" class="errorStyle"></span></td></tr>
    </table>
    <div id="divLeaves"></div>
    <script type="text/javascript">
        var txtFrom = "#<%= txtFrom.ClientID %>", txtTo = "#<%= txtTo.ClientID %>";
        $(function () { $(txtFrom + ", " + txtTo).datepicker(); });
        function FillEmployees() {
            $("#divLeaves").html("");
            Ajax.Employee_StaffLeavesNew.LoadEmployees($("#<%= ddlDepartments.ClientID %>").val(), $("input[name='rbTOrN']:checked").val(),
                function (res) { $("#divEmployees").html(res.value); }, OnFailure);
        }
        function OnEmployeeClick() {
            OnNewClick();
            Ajax.Employee_StaffLeavesNew.GetExistingLeaves($("#ddlEmployees").val(), function (res) { $("#divLeaves").html(res.value); }, OnFailure);
        }
        function OnNewClick() {
            $("#hfLeaveId").val("0");
            $(txtFrom + ", " + txtTo).val("");
            $("#spnError").html("");
        }
        function OnEditEmpLeave(link) {
            var cells = $(link).closest("tr").children("td");
            $("#hfLeaveId").val(cells.eq(0).text());
            $(txtFrom).val(cells.eq(1).text());
            $(txtTo).val(cells.eq(2).text());
            return false;
        }
        function OnSaveClick() {
            if (!$("#ddlEmployees").val())
                return $("#spnError").html("Select an employee");
            if ($(txtFrom).val() == "" || $(txtTo).val() == "")
                return $("#spnError").html("Enter the from and to dates");
            Ajax.Employee_StaffLeavesNew.InsUpdtEmpLeave($("#hfLeaveId").val(), $("#ddlEmployees").val(), $(txtFrom).val(), $(txtTo).val(), function (res) {
                if (res.value == "")
                    OnEmployeeClick();
                else
                    $("#spnError").html(res.value);
            }, OnFailure);
        }
        function _onDeleteClick(id) {
            if (confirm("Delete this leave?"))
                Ajax.Employee_StaffLeavesNew.DeleteLeave(id, function (res) { OnEmployeeClick(); $("#spnError").html(res.value); }, OnFailure);
        }
    </script>
</asp:Content>
