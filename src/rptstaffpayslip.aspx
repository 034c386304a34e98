<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="rptstaffpayslip.aspx.cs" Inherits="Employee_rptstaffpayslip" Title="" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
</asp:Content>
