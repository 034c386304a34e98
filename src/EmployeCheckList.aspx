<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="EmployeCheckList.aspx.cs"
    Inherits="Employee_EmployeCheckList" Title="Untitled Page" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <asp:DropDownList ID="ddlDepartment" runat="server" Width="50%">
    </asp:DropDownList>
    <div id="divEmployee"></div>
    <span id="spnMessage" class="errorStyle"></span>
    <div id="divCertificates"></div>
    <div id="divCheckList"></div>
    <div id="divReport"></div>
    <script type="text/javascript">
        function _onBodyLoad() {
            GetPermissions();
            Ajax.Employee_EmployeCheckList.FillCertificates(_allowNew, function (res) {
                $("#divCertificates").html(res.value);
                $("#divCertificates .datePicker").datepicker();
            }, OnFailure);
        }
        function _fillEmployees() {
            Ajax.Employee_EmployeCheckList.FillEmployees($("#<%= ddlDepartment.ClientID %>").val(), function (res) {
                $("#divEmployee").html(res.value);
                _onCancelClick();
            }, OnFailure);
        }
        function _employeeName() {
            return $.trim($("#ddlEmployee option:selected").text().replace(/\u00a0+/g, " "));
        }
        // the ticked certificates: their ids, dates, O or Z and names
        function _checked() {
            var list = { ids: [], dates: [], types: [], names: [] };
            $("#tblCertificates tr").has("input[id^='chk']:checked").each(function () {
                var cells = $(this).children("td");
                list.ids.push(cells.eq(0).text());
                list.dates.push($(this).find("input.datePicker").val());
                list.types.push($(this).find("input[id^='radO']").prop("checked") ? "O" : "Z");
                list.names.push(cells.eq(2).text());
            });
            return list;
        }
        function _onSaveClick() {
            var list = _checked(), files = [], modes = [];
            if (!($("#ddlEmployee").val() > 0) || list.ids.length == 0)
                return $("#spnMessage").html("Select the employee and tick the certificates received");
            if ($.inArray("", list.dates) >= 0)
                return $("#spnMessage").html("Enter the date each ticked certificate was received");
            $.each(list.ids, function () { files.push(""); modes.push("I"); });
            Ajax.Employee_EmployeCheckList.SaveEmployeeCheckList($("#ddlEmployee").val(), list.ids, list.dates, list.types, _employeeName(), list.names, files, modes, function (res) {
                if (res.value == "") {
                    _showCheckList();
                    $("#spnMessage").html("Saved successfully");
                }
                else
                    $("#spnMessage").html(res.value);
            }, OnFailure);
        }
        function _onCancelClick() {
            $("#tblCertificates input:checkbox").prop("checked", false);
            $("#tblCertificates input.datePicker").val("");
            $("#tblCertificates input[id^='radO']").prop("checked", true);
            $("#spnMessage, #divReport").html("");
            _showCheckList();
        }
        function _showCheckList() {
            if ($("#ddlEmployee").val() > 0)
                Ajax.Employee_EmployeCheckList.ShowEmployeeList($("#ddlEmployee").val(), function (res) { $("#divCheckList").html(res.value); }, OnFailure);
            else
                $("#divCheckList").html("");
        }
        function _showReport() {
            var list = _checked();
            if (!($("#ddlEmployee").val() > 0) || list.ids.length == 0)
                return $("#spnMessage").html("Select the employee and tick the certificates received");
            Ajax.Employee_EmployeCheckList.ShowAcknowledge(_employeeName(), $.datepicker.formatDate("dd/mm/yy", new Date()), list.names,
                function (res) { $("#divReport").html(res.value); }, OnFailure);
        }
    </script>
</asp:Content>
