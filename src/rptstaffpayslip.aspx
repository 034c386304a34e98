<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="rptstaffpayslip.aspx.cs" Inherits="Employee_rptstaffpayslip" Title="" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    Month <select id="ddlMonth"></select> Year <select id="ddlYear"></select>
    <input type="button" value="Show" class="buttonStyle" onclick="_showPayslip()" />
    <div id="divPayslip" style="margin-top:10px"></div>
    <script type="text/javascript">
        $(function () {
            var now = new Date();
            for (var m = 1; m <= 12; m++)
                $("#ddlMonth").append($("<option/>").val(m).text($.datepicker.regional[""].monthNames[m - 1]));
            for (var y = now.getFullYear(); y > now.getFullYear() - 3; y--)
                $("#ddlYear").append($("<option/>").val(y).text(y));
            $("#ddlMonth").val(now.getMonth() + 1);
        });
        function _showPayslip() {
            Ajax.Employee_rptstaffpayslip.ShowStaffPayslip($("#ddlMonth").val(), $("#ddlYear").val(), function (res) {
                $("#divPayslip").html(res.value == "SE" ? "<span class='style24'>Your session has ended. Please sign in again.</span>" : res.value);
            }, OnFailure);
        }
    </script>
</asp:Content>
