<%@ Page Title="Untitled Page" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="setcompleave.aspx.cs" Inherits="Employee_setcompleave" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
<script language="javascript" type="text/javascript">
    $(document).ready(function () {
        GetPermissions();
        setDepartmentDropDownStatus($("#<%=ddlDept.ClientID %>").attr("id"));
        $('#txtDate').datepicker({
            showOn: 'button',
            buttonImage: '../images/calendar.gif',
            buttonImageOnly: true

        });
        fillStaff($("#<%=ddlDept.ClientID %>"));
    });
</script>
    
<table width ="100%" align="center" cellpadding="3" cellspacing="2">
    <tr>
    <td style="text-align:left">Department:
        <asp:DropDownList id="ddlDept" runat="server">
        </asp:DropDownList>
    </td>
    </tr>
    <tr>
    <td style="text-align:left">
        <div id="divStaff"></div>
    </td>
    </tr>
    <tr>
    <td style="text-align:left">
        <div id="divDate" style="display:none">Day worked: <input type="text" id="txtDate" readonly="readonly" />
            <input type="button" value="Save" class="buttonStyle" onclick="saveDate()" /> <span id="spnMessage" class="errorStyle"></span></div>
        <div id="divLeaves"></div>
    </td>
    </tr>
</table>
<script type="text/javascript">
    function fillStaff(list) {
        $("#divDate").hide();
        $("#divLeaves").html("");
        Ajax.Employee_setcompleave.FillStaff($(list).val(), function (res) { $("#divStaff").html(res.value); }, OnFailure);
    }
    function showDate(list) {
        if (!$(list).val())
            return;
        $("#divDate").show();
        $("#spnMessage").html("");
        Ajax.Employee_setcompleave.FillEmployeeLeaves($(list).val(), _allowDelete, function (res) { $("#divLeaves").html(res.value); }, OnFailure);
    }
    function saveDate() {
        if ($("#txtDate").val() == "")
            return $("#spnMessage").html("Choose the day worked");
        Ajax.Employee_setcompleave.SaveLeave($("#lstStaff").val(), $("#txtDate").val(), function (res) {
            if (res.value == "") {
                $("#txtDate").val("");
                showDate($("#lstStaff"));
            }
            $("#spnMessage").html(res.value == "2627" ? "This day is already recorded" : res.value);
        }, OnFailure);
    }
    function onDeleteClick(workedDate) {
        Ajax.Employee_setcompleave.DeleteLeave($("#lstStaff").val(), workedDate, function (res) {
            if (res.value == "")
                showDate($("#lstStaff"));
            else
                $("#spnMessage").html(res.value);
        }, OnFailure);
    }
</script>
</asp:Content>
