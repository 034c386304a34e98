<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="employeesalary.aspx.cs" Inherits="Employee_employeesalary" Title="Untitled Page" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <asp:DropDownList ID="ddlDepartments" runat="server" onchange="ClearResult()" Width="100%">
        <asp:ListItem Value="0">Select</asp:ListItem>
    </asp:DropDownList>
    <label><input type="radio" name="rbTorN" value="T" checked="checked" onclick="ClearResult()" />Teaching</label>
    <label><input type="radio" name="rbTorN" value="N" onclick="ClearResult()" />Non-teaching</label>
    <input type="button" value="Show" class="buttonStyle" onclick="_onShowClick()" />
    <span id="spnMessage" class="errorStyle"></span>
    <div id="divResult" style="margin-top:10px"></div>
    <script type="text/javascript">
        function _onBodyLoad() {
            GetPermissions();
        }
        function ClearResult() {
            $("#divResult, #spnMessage").html("");
        }
        function _onShowClick() {
            ClearResult();
            Ajax.Employee_employeesalary.ShowEmployees($("#<%= ddlDepartments.ClientID %>").val(), $("input[name='rbTorN']:checked").val(),
                function (res) { $("#divResult").html(res.value); }, OnFailure);
        }
        function _onCheckSelect(chk) {
            $(chk).closest("tr").find("input:text").prop("disabled", !chk.checked);
        }
        function _onCancelClick() {
            _onShowClick();
        }
        function _onSaveClick() {
            var empIds = "", headIds = "", amounts = "", percents = "", heads = [];
            $("#tblEmployees tr.gvHeaderStyle td[title]").each(function () { heads.push(this.title); headIds += this.title + ","; });
            $("#tblEmployees input[id^='chk_']:checked").each(function () {
                var emp = this.title;
                empIds += emp + ",";
                $.each(heads, function (i, head) {
                    amounts += ($("#Amount_" + head + "_" + emp).val() || 0) + ",";
                    percents += ($("#Percent_" + head + "_" + emp).val() || 0) + ",";
                });
                amounts += "|";
                percents += "|";
            });
            Ajax.Employee_employeesalary.SaveEmpSalHeads(empIds, headIds, amounts, percents, function (res) {
                $("#spnMessage").html(res.value == "" ? "Saved successfully" : res.value);
            }, OnFailure);
        }
    </script>
</asp:Content>
