<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="EmployeCheckList.aspx.cs"
    Inherits="Employee_EmployeCheckList" Title="Untitled Page" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <asp:DropDownList ID="ddlDepartment" runat="server" Width="50%">
    </asp:DropDownList>
</asp:Content>
