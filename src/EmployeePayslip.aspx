<%@ Page Title="" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    CodeBehind="EmployeePayslip.aspx.cs" Inherits="Employee_EmployeePayslip" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <center>
        <table cellpadding="2" cellspacing="2" border="0" width="100%">
            <tr align="center">
                <td style="width: 15%">Department</td>
                <td style="width: 20%">
                    <asp:DropDownList ID="ddlDepartment" runat="server" Width="91%">
                    </asp:DropDownList></td>
            <td style="width: 10%">
                Employee</td>
            <td>
                <asp:DropDownList ID="ddlEmployees" runat="server" Width="94%">
                    </asp:DropDownList></td>
        </tr>
        <tr>
            <td style="width: 15%">
                Month & Year</td>
            <td style="width: 35%">
                <asp:DropDownList ID="ddlYear" runat="server" Width="45%">
                    </asp:DropDownList>&nbsp;<asp:DropDownList ID="ddlMonth" runat="server" Width="45%">
                    </asp:DropDownList>
                </td>
                <td align="left">
                    <div style="float: left" align="left">
                        <div style="width: 40px; height: 60px; background-color: #FEE4C8;" class="thumbnailHotSpot"
                            onclick="window.open('../../PaySlipLabel/emp_payslip.aspx');">
                            <div style="float: left; background-image: url(../images/printer_small.png); background-repeat: no-repeat;
                                background-position: center center; width: 42px; height: 30px;">
                            </div>
                            <div style="float: left; width: 40px; text-align: center; font-family: Arial,Helvetica,sans-serif;
                                font-size: 10px;">
                                Print</div>
                        </div>
                    </div>
                    <div style="float: left; min-height: 60px; padding-left: 10px;">
                        <div id="Div1" style="min-width: 200px; height: 30px; min-height: 30px; padding-top: 4px;"
                            class="actionButton" onclick="return _btnPrintOnClick();">
                            <span style="float: left; background-image: url(../images/print.png); background-repeat: no-repeat;
                                background-position: 2px; min-width: 25px; height: 25px; min-height: 25px;"></span>
                            <div style="float: left; min-height: 25px; line-height: 25px; padding-left: 4px;">
                                Print Payslips</div>
                        </div>
                        <div id="Div2" style="width: 200px; margin-top: 5px; height: 30px; min-height: 30px;
                            padding-top: 4px;" class="actionButton" onclick="return excelExport('std_muster');">
                            <span style="float: left; background-image: url(../images/excel_small.png); background-repeat: no-repeat;
                                background-position: 2px; min-width: 25px; height: 25px; min-height: 25px;"></span>
                            <div style="float: left; min-height: 25px; line-height: 25px; padding-left: 4px;">
                                Export to Excel</div>
                        </div>
                        <div id="Div5" style="width: 200px; margin-top: 5px; height: 30px; min-height: 30px;
                            padding-top: 4px;" class="actionButton" onclick="return excelExport('empmuster');">
                            <span style="float: left; background-image: url(../images/excel_small.png); background-repeat: no-repeat;
                                background-position: 2px; min-width: 25px; height: 25px; min-height: 25px;"></span>
                            <div style="float: left; min-height: 25px; line-height: 25px; padding-left: 4px;">
                                Export to Excel
                            </div>
                        </div>
                        <div id="Div3" style="width: 200px; margin-top: 5px; height: 30px; min-height: 30px;
                            padding-top: 4px;" class="actionButton" onclick="return _btnSaveOnClick();">
                            <span style="float: left; background-image: url(../images/print.png); background-repeat: no-repeat;
                                background-position: 2px; min-width: 25px; height: 25px; min-height: 25px;"></span>
                            <div style="float: left; min-height: 25px; line-height: 25px; padding-left: 4px;">
                                Generate Payslips
                            </div>
                        </div>
                        <div id="Div4" style="width: 200px; margin-top: 5px; height: 30px; min-height: 30px;
                            padding-top: 4px;" class="actionButton" onclick="return excelExport('emuster');">
                            <span style="float: left; background-image: url(../images/excel_small.png); background-repeat: no-repeat;
                                background-position: 2px; min-width: 25px; height: 25px; min-height: 25px;"></span>
                            <div style="float: left; min-height: 25px; line-height: 25px; padding-left: 4px;">
                                Export Attendance Muster
                            </div>
                        </div>
                        <div style="clear: both">
                        </div>
                    </div>
                </td>
            </tr>
        </table>
    </center>
    <table align="center">
        <tr>
            <td>
                <div id="main">
                    <div id="leftCol">
                        <div id="divAjaxPaySlip" style="position: relative; float: left; font-family: Calibri;
                            width: 100%;">
                        </div>
                    </div>
                    <div id="rightCol">
                        <div id="divMuster" style="position: relative; float: left; font-family: Calibri;
                            width: 100%;">
                        </div>
                    </div>
                </div>
            </td>
        </tr>
    </table>
    <script type="text/javascript">
        var ddlYear = "#<%= ddlYear.ClientID %>", ddlMonth = "#<%= ddlMonth.ClientID %>", ddlDepartment = "#<%= ddlDepartment.ClientID %>", ddlEmployees = "#<%= ddlEmployees.ClientID %>";
        function PayslipOnLoad() {
            GetPermissions();
            _fillEmployees();
        }
        function _fillMonths(list) {
            _clearPayslip();
            $(ddlMonth).html("<option value='-1'>Month</option>");
            if ($(list).val() != "-1")
                Ajax.Employee_EmployeePayslip.FillMonthsByYear($(list).val(), function (res) {
                    $.each(res.value, function (i, name) { $(ddlMonth).append($("<option/>").val(i + 1).text(name)); });
                }, OnFailure);
        }
        function _fillEmployees() {
            _clearPayslip();
            Ajax.Employee_EmployeePayslip.FillEmployees("A", $(ddlDepartment).val(), function (res) {
                $(ddlEmployees).html("<option value='-1'>-All-</option>");
                $.each(res.value.Tables[0].Rows, function (i, row) {
                    $(ddlEmployees).append($("<option/>").val(row.EmployeeId).text(row.EmployeeName + " (" + row.EmployeeCode + ")"));
                });
            }, OnFailure);
        }
        function _clearPayslip() {
            $("#divAjaxPaySlip, #divMuster").html("");
        }
        function _monthChosen() {
            if ($(ddlYear).val() == "-1" || $(ddlMonth).val() == "-1") {
                popup.Alert("Select the year and month", "Information", 250, 50);
                return false;
            }
            return true;
        }
        function _btnSaveOnClick() {
            if (_monthChosen()) {
                $("#divAjaxPaySlip").html("Generating payslips...");
                Ajax.Employee_EmployeePayslip.GeneratePaySlip($(ddlYear).val(), $(ddlMonth).val(), $(ddlDepartment).val(), $(ddlDepartment + " option:selected").text(),
                    $(ddlEmployees).val(), _allowPrint, "A", function (res) { $("#divAjaxPaySlip").html(res.value); }, OnFailure);
            }
            return false;
        }
        function _btnPrintOnClick() {
            if ($("#tblReport").length == 0)
                popup.Alert("Generate the payslips first", "Information", 250, 50);
            else
                PrintReport();
            return false;
        }
        function excelExport(kind) {
            if (_monthChosen())
                window.location = "EmployeePayslip.aspx?export=" + kind + "&year=" + $(ddlYear).val() + "&month=" + $(ddlMonth).val() +
                    "&dept=" + $(ddlDepartment).val() + "&emp=" + $(ddlEmployees).val();
            return false;
        }
    </script>
</asp:Content>
