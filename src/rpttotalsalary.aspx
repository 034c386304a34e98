<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="rpttotalsalary.aspx.cs" Inherits="Employee_rpttotalsalary" Title="Untitled Page" %>
<%@ Register Src="~/WUCEmployee.ascx" TagName="WUCEmployee" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <uc1:WUCEmployee ID="WUCEmployee1" runat="server" />
    <div id="divSummary" style="margin-top:10px"></div>
    <script type="text/javascript">
        $(function () { $("#txtFromDate, #txtToDate").datepicker(); });
        function _showSummary() {
            if ($("#txtFromDate").val() == "" || $("#txtToDate").val() == "")
                return popup.Alert("Enter the from and to dates", "Information", 250, 50);
            Ajax.Employee_rpttotalsalary.ShowSummaryReport($("#ddlDepartment").val(), $("#ddlDesignation").val(), $.trim($("#txtEmpCode").val()),
                $("#txtFromDate").val(), $("#txtToDate").val(), $("#ddlEmployeeType").val(), function (res) {
                    $("#divSummary").html(res.value);
                    $("#divFilters").hide();
                }, OnFailure);
        }
        function onCancelClick() {
            $("#divSummary").html("");
            $("#divFilters").show();
        }
    </script>
</asp:Content>
