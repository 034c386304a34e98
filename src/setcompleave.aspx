<%@ Page Title="Untitled Page" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="setcompleave.aspx.cs" Inherits="Employee_setcompleave" %>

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
</table>
</asp:Content>
