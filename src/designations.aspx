<%@ Page Title="Designations" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    CodeBehind="designations.aspx.cs" Inherits="designations" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <table width='60%' cellpadding='2' cellspacing='0' align='center' border='0'>
        <tr>
            <td align="left">
                Hierarchy sequence of the Designation Type :
                <asp:DropDownList ID="ddlHSequence" runat="server">
                    <asp:ListItem Value="0">-Select-</asp:ListItem>
                    <asp:ListItem Value="1">1</asp:ListItem>
                    <asp:ListItem Value="2">2</asp:ListItem>
                    <asp:ListItem Value="3">3</asp:ListItem>
                    <asp:ListItem Value="4">4</asp:ListItem>
                    <asp:ListItem Value="5">5</asp:ListItem>
                    <asp:ListItem Value="6">6</asp:ListItem>
                    <asp:ListItem Value="7">7</asp:ListItem>
                    <asp:ListItem Value="8">8</asp:ListItem>
                    <asp:ListItem Value="9">9</asp:ListItem>
                    <asp:ListItem Value="10">10</asp:ListItem>
                    <asp:ListItem Value="11">11</asp:ListItem>
                    <asp:ListItem Value="12">12</asp:ListItem>
                    <asp:ListItem Value="13">13</asp:ListItem>
                    <asp:ListItem Value="14">14</asp:ListItem>
                    <asp:ListItem Value="15">15</asp:ListItem>
                    <asp:ListItem Value="16">16</asp:ListItem>
                    <asp:ListItem Value="17">17</asp:ListItem>
                    <asp:ListItem Value="18">18</asp:ListItem>
                    <asp:ListItem Value="19">19</asp:ListItem>
                    <asp:ListItem Value="20">20</asp:ListItem>
                </asp:DropDownList>
            </td>
        </tr>
    </table>
    <div id="divdesignations">
    </div>
    <script type="text/javascript">
        function numericFilter(txb) {
            txb.value = txb.value.replace(/[^\0-9]/ig, "");
        }
        function OnDesignationsLoad() {
            Ajax.designations.FillDesignations(true, true, true, OnDesignationsSuccess, OnFailure);
        }
        function OnNewClick() {
            var strResult = "<table width='100%' cellspacing='0' cellpadding='2' >";
            strResult += "<tr><td colspan='2' align='left' class='tdHeight'><span class='mandatory'>*</span>Hierarchy sequence of the Designation Type :";
            strResult += "<select id='ddlHSequence' ><option value='0'>-Select-</option><option value='1'>1</option><option value='2'>2</option>";
            strResult += "<option value='3'>3</option><option value='4'>4</option><option value='5'>5</option><option value='6'>6</option>";
            strResult += "<option value='7'>7</option><option value='8'>8</option><option value='9'>9</option><option value='10'>10</option>";
            strResult += "<option value='11'>11</option><option value='12'>12</option><option value='13'>13</option><option value='14'>14</option>";
            strResult += "<option value='15'>15</option><option value='16'>16</option><option value='17'>17</option><option value='18'>18</option>";
            strResult += "<option value='19'>19</option><option value='20'>20</option></select></td></tr>";
            strResult += "<tr><td class='txtBoldStyle'>Designation</td><td>";
            strResult += "<input type='text' class='txtBoxStyle' ID='txtDesignation' maxlength='45' />";            
            strResult += "<div class='tdHeight'/></td></tr>";
            strResult += "<tr><td class='txtBoldStyle'>Type</td><td >";
            strResult += "<label><input type='radio' name='rbdesigType' value='A' checked='checked' onclick='HierarcySequenceShow()'/>Administrative </label>";
            strResult += "<label><input type='radio' name='rbdesigType' value='T' onclick='HierarcySequenceShow()'/>Teaching </label>";
            strResult += "<label><input type='radio' name='rbdesigType' value='H' onclick='HierarcySequenceHide()'/>Add/Span to staffs list</label>";
            strResult += "<label><input type='radio' name='rbdesigType' value='E' onclick='HierarcySequenceShow()'/>Head Of Department</label>";
            strResult += "<label><input type='radio' name='rbdesigType' value='P' onclick='HierarcySequenceShow()'/>Heads of professional development</label>";
            strResult += "</td></tr>";
            strResult += "<tr><td class='txtBoldStyle'>Span control</td><td><label><input type='radio' name='rbSpan' id='rdSpanY'/>Yes</label><label><input type='radio' name='rbSpan' id='rdSpanN' checked='checked'/>No</label><input type='hidden' id='hfHSequenceFlag' value='0'/></td></tr>";
            strResult += "<tr><td valign='top' class='txtBoldStyle'>";            
            strResult += "<input type='submit' class='savebuttonstyle' value='Save' onclick='OnDesignationSave()'/><input class='cancelbuttonstyle' type='button' value='Cancel' onclick='OnCancel()'/>";            
            strResult += "</td><td class='errorStyle'></td></tr></table>";
            divdesignations.innerHTML = AlertPopup(strResult, "Save Designation", "450px", "150px");
            $(".popupTable").hide();            
            document.getElementById("txtDesignation").focus();
        }
        function OnDesignationSave() {
            var reg = /\n/gi;
            var HIflag=0;
            if(document.getElementById("hfHSequenceFlag")!=null)
            {
                HIflag = document.getElementById("hfHSequenceFlag").value;
            }
            if (document.getElementById("txtDesignation").value == "") {
                $("#divContent td.errorStyle").html("Enter Designation");
                $("#divContent #txtDesignation").focus();
                return false;
            }
            else if(document.getElementById("ddlHSequence").value==0 && HIflag==0)
            {
                $("#divContent td.errorStyle").html("Select Hierarchy Sequence");
                $("#divContent #ddlHSequence").focus();
                return false;
            }
            else if (document.getElementById("txtDesignation").value.replace(reg, " ").trim() == "") {
                $("#divContent td.errorStyle").html("Designation can not be empty");
                $("#divContent #txtDesignation").focus();
                return false;
            }

            var spancontrol = "N";
            if (document.getElementById("rdSpanY").checked == true)
                spancontrol = "Y";

            Ajax.designations.SaveDesignation(0, document.getElementById("txtDesignation").value, GetDesignationType(),
        document.getElementById("ddlHSequence").value, spancontrol, OnDesignationSaveSuccess, OnFailure);
        }
        function OnDesignationSaveSuccess(response) {
            var Response = response.value;
            if (Response == '0' || Response == '') {
                CloseAlertPopup();
                divdesignations.innerHTML = AlertPopup("<span class='txtBoldStyle'>Saved successfully </span>", "Saved", "250px", "50px");
                OnDesignationsLoad();
            }
            else if (Response == '2627')
                $("#divContent td.errorStyle").html("Designation already exists.");
            else if (Response == '2601')
                $("#divContent td.errorStyle").html("Designation already exists.");
            else
                $("#divContent td.errorStyle").html(Response);
        }
        function OnDesignationEditClick(desigId, designation, desigType, hierarchy, spancontrol) {
            var checkedY, checkedN;
            if (spancontrol == 'Y')
            {
                checkedY = "checked='checked'";
                checkedN = "";
            }
            else {
                checkedY = "";
                checkedN = "checked='checked'";
            }
            var strResult = "<table width='100%' cellspacing='0' cellpadding='2' >";
            strResult += "<tr><td colspan='2' align='left' class='tdHeight'><span class='mandatory'>*</span>Hierarchy sequence of the Designation Type :";
            strResult += "<select id='ddlHSequence' ><option value='0'>-Select-</option><option value='1'>1</option><option value='2'>2</option>";
            strResult += "<option value='3'>3</option><option value='4'>4</option><option value='5'>5</option><option value='6'>6</option>";
            strResult += "<option value='7'>7</option><option value='8'>8</option><option value='9'>9</option><option value='10'>10</option>";
            strResult += "<option value='11'>11</option><option value='12'>12</option><option value='13'>13</option><option value='14'>14</option>";
            strResult += "<option value='15'>15</option><option value='16'>16</option><option value='17'>17</option><option value='18'>18</option>";
            strResult += "<option value='19'>19</option><option value='20'>20</option></select></td></tr>";
            strResult += "<tr><td class='txtBoldStyle'>Designation</td><td><input type='text' maxlength='45' class='txtBoxStyle' ID='txtDesignation' /><div class='tdHeight'/></td></tr>";
            strResult += "<tr><td class='txtBoldStyle'>Type</td><td >";
            strResult += GetDesignationTypeRadios(desigType);
            strResult += "<tr><td class='txtBoldStyle'>Span control</td><td><label><input type='radio' name='rbSpan' id='rdSpanY' " + checkedY + "/>Yes</label><label><input type='radio' name='rbSpan' id='rdSpanN' " + checkedN + "/>No</label><input type='hidden' id='hfHSequenceFlag' value='0'/></td></tr>";
            strResult += "<tr><td valign='top' class='txtBoldStyle'>";
            strResult += "<input type='submit' class='savebuttonstyle' value='Save' onclick='OnDesignationSave1(" + desigId + ")' />";
            strResult += "<input class='cancelbuttonstyle' type='button' value='Cancel' onclick='OnCancel()'/>";
            strResult += "</td><td class='errorStyle'></td></tr></table>";
            divdesignations.innerHTML = AlertPopup(strResult, "Update Designation", "450px", "150px");
            $(".popupTable").hide();
            document.getElementById("txtDesignation").value = designation;
            document.getElementById("txtDesignation").focus();
            document.getElementById("ddlHSequence").value=hierarchy;
            if (desigType == 'H')
                HierarcySequenceHide();
        }
        function OnDesignationSave1(desigId) {
            var reg = /\n/gi;
            var HIflag = 0;
            if (document.getElementById("hfHSequenceFlag") != null) {
                HIflag = document.getElementById("hfHSequenceFlag").value;
            }
            if (document.getElementById("txtDesignation").value == "") {
                $("#divContent td.errorStyle").html("Enter Designation");
                $("#divContent #txtDesignation").focus();
                return false;
            }            
            else if (document.getElementById("ddlHSequence").value == 0 && HIflag == 0) {
                $("#divContent td.errorStyle").html("Select Hierarchy Sequence");
                $("#divContent #ddlHSequence").focus();
                return false;
            }
            else if (document.getElementById("txtDesignation").value.replace(reg, " ").trim() == "") {
                $("#divContent td.errorStyle").html("Designation can not be empty");
                $("#divContent #txtDesignation").focus();
                return false;
            }
            var spancontrol = "N";
            if (document.getElementById("rdSpanY").checked == true)
                spancontrol = "Y";

            Ajax.designations.SaveDesignation(desigId, document.getElementById("txtDesignation").value, GetDesignationType(),
        document.getElementById("ddlHSequence").value, spancontrol, OnDesignationSave1Success, OnFailure);
        }
        function OnDesignationSave1Success(response) {
            var Response = response.value;
            if (Response == '0' || Response == '') {
                CloseAlertPopup();
                divdesignations.innerHTML = AlertPopup("<span class='txtBoldStyle'>Updated successfully </span>", "Saved", "250px", "50px");
                OnDesignationsLoad();
            }
            else if (Response == '2601')
                $("#divContent td.errorStyle").html("Designation already exists.");
            else
                $("#divContent td.errorStyle").html(Response);
        }
        function OnDesignationDeleteClick(desigId) {
            Ajax.designations.DeleteDesignation(desigId, OnDesignationDeleteSuccess, OnFailure);
        }
        function OnDesignationDeleteSuccess(response) {
            if (response.value != null) {
                if (response.value != '') {
                    if (response.value == '547')
                        popup.Alert("Cannot delete record as the records are in use", "Information", 350, 60);
                    else
                        popup.Alert(response.value, "Information", 300, 50);
                }
                else {
                    divdesignations.innerHTML = AlertPopup("<span  class='txtBoldStyle'>Deleted successfully </span>", "Deleted", "250px", "50px");
                    OnDesignationsLoad();
                }
            }
            OnErrorResume();
        }
        function OnDesignationsSuccess(response) {
            var open = $("#divAlertPopup").detach();
            $("#divdesignations").html(response.value).prepend(open);
        }
        function GetDesignationType() {
            return $("#divContent input[name='rbdesigType']:checked").val();
        }
        function GetDesignationTypeRadios(type) {
            var types = [["A", "Administrative "], ["T", "Teaching "], ["H", "Add/Span to staffs list"], ["E", "Head Of Department"], ["P", "Heads of professional development"]];
            var html = "";
            for (var i = 0; i < types.length; i++)
                html += "<label><input type='radio' name='rbdesigType' value='" + types[i][0] + "'" + (types[i][0] == type ? " checked='checked'" : "") +
                    " onclick='" + (types[i][0] == "H" ? "HierarcySequenceHide()" : "HierarcySequenceShow()") + "'/>" + types[i][1] + "</label>";
            return html + "</td></tr>";
        }
        function HierarcySequenceShow() {
            $("#divContent #ddlHSequence").closest("tr").show();
            $("#hfHSequenceFlag").val("0");
        }
        function HierarcySequenceHide() {
            $("#divContent #ddlHSequence").val("0").closest("tr").hide();
            $("#hfHSequenceFlag").val("1");
        }
        function OnCancel() {
            CloseAlertPopup();
            OnErrorResume();
            OnDesignationsLoad();
        }
    </script>
</asp:Content>
