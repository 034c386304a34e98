<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/CAPMaster.master"
    CodeFile="LeaveRulesNew.aspx.cs" Inherits="Employee_LeaveRulesNew" Title="Untitled Page" %>

<asp:Content ID="Content3" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    
    <table width="100%" style="height: 400px">
        <tr align="center">
            <td style="width: 10%" align="center">
                <asp:DropDownList ID="ddlDepartments" Width="100%" runat="server">
                    <asp:ListItem Value="0">Select</asp:ListItem>                    
                </asp:DropDownList>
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
</asp:Content>
