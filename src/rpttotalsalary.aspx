<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="rpttotalsalary.aspx.cs" Inherits="Employee_rpttotalsalary" Title="Untitled Page" %>
<%@ Register Src="~/WUCEmployee.ascx" TagName="WUCEmployee" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <uc1:WUCEmployee ID="WUCEmployee1" runat="server" />
</asp:Content>
