<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="employeesalary.aspx.cs" Inherits="Employee_employeesalary" Title="Untitled Page" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <asp:DropDownList ID="ddlDepartments" runat="server" onchange="ClearResult()" Width="100%">
        <asp:ListItem Value="0">Select</asp:ListItem>
    </asp:DropDownList>
</asp:Content>
