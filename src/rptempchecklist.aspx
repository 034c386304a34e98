<%@ Page Title="Untitled Page" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="rptempchecklist.aspx.cs" Inherits="Employee_rptempchecklist" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
<script language="javascript" type="text/javascript">
$(document).ready(function()
    {
    GetPermissions();
    setDepartmentDropDownStatus($("#<%=ddlDept.ClientID %>").attr("id"));
    fillReport($("#<%=ddlDept.ClientID %>"));
    $("#<%=ddlDept.ClientID %>").change(function() {fillReport($("#<%=ddlDept.ClientID %>"));} );
    });
function _onBodyLoad() {
    ResizeIFrame();
}
function _showList() {
    $("#divReport").html("Loading...");
}
function fillReport(list) {
    var ids = [], names = [];
    $(list).find("option").each(function () {
        if (this.value != "0") {
            ids.push(this.value);
            names.push($(this).text());
        }
    });
    Ajax.Employee_rptempchecklist.ShowReport(ids, names, $(list).val(), function (res) {
        $("#divReport").html(res.value);
        ResizeIFrame();
    }, OnFailure);
}
</script>
<center>
<table width="70%"> 
<tr align="left">
<td align="left" width="10%">Department</td>
<td width="20%">
<asp:DropDownList ID="ddlDept" runat="server"></asp:DropDownList></td></tr>
<tr><td>&nbsp;</td></tr>
<tr><td ><div id="divReport"></div></td></tr>
</table>
</center>
</asp:Content>
