<%@ Page Title="Untitled Page" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="rptempchecklist.aspx.cs" Inherits="Employee_rptempchecklist" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
<script language="javascript" type="text/javascript">
$(document).ready(function()
    {
    GetPermissions();
    setDepartmentDropDownStatus($("#<%=ddlDept.ClientID %>").attr("id"));
    fillReport($("#<%=ddlDept.ClientID %>"));
    $("#<%=ddlDept.ClientID %>").change(function() {fillReport($("#<%=ddlDept.ClientID %>"));} );
    });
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
