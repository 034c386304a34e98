<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/CAPMaster.master"
    CodeBehind="LeaveRulesNew.aspx.cs" Inherits="Employee_LeaveRulesNew" Title="Untitled Page" %>

<asp:Content ID="Content3" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    
    <table width="100%" style="height: 400px">
        <tr align="center">
            <td style="width: 10%" align="center">
                <asp:DropDownList ID="ddlDepartments" Width="100%" runat="server">
                    <asp:ListItem Value="0">Select</asp:ListItem>                    
                </asp:DropDownList>
                <label><input type="radio" name="rbTOrN" value="T" checked="checked" onclick="getEmps($('#<%= ddlDepartments.ClientID %>'))" />Teaching</label>
                <label><input type="radio" name="rbTOrN" value="N" onclick="getEmps($('#<%= ddlDepartments.ClientID %>'))" />Non-teaching</label>
                <span id="spnMessage" class="errorStyle"></span>
            </td>
        </tr>
        <tr>
            <td style="height: 20px">
            </td>
        </tr>
        <tr>
            <td>
                <div id="divEmployees">
                </div>
            </td>
        </tr>
    </table>
    <script type="text/javascript">
        function getEmps(list) {
            $("#spnMessage").html("");
            Ajax.Employee_LeaveRulesNew.getEmployees($(list).val(), $("input[name='rbTOrN']:checked").val(), function (res) { $("#divEmployees").html(res.value); }, OnFailure);
        }
        function _onSaveClick() {
            var ids = [], days = [];
            $("#tblEmployees tr.gvItemStyleNew").each(function () {
                ids.push($(this).find("label").text());
                days.push($.trim($(this).find("input").val()));
            });
            Ajax.Employee_LeaveRulesNew.SaveEmployeeLeaveRules(ids.join(","), days.join(","), function (res) {
                $("#spnMessage").html(res.value == "" ? "Saved successfully" : res.value);
            }, OnFailure);
        }
    </script>
</asp:Content>
