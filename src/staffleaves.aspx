<%@ Page Title="Staff Leaves" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="StaffLeaves.aspx.cs" Inherits="StaffLeaves" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
<script language="javascript" type="text/javascript">
   $(document).ready(function(){
        GetPermissions();
        FillLeaveTypes();
        FillEmployees();
        setDepartmentDropDownStatus($("#<%= ddlDept.ClientID %>"),document.getElementById("ddldepartment").value);
        setYearDropDownStatus ($("#<%= ddlYear.ClientID %>"),document.getElementById("ddlYear"));
       GetStaffLeaves();
      });
    </script>
    <div style="width:100%">
                            <div style="width:100%;float:left;margin-top:3px;margin-right:3px;">    
                                <div class="leftMenuHead"><table  width="170" align="left" border="0" cellpadding="0" cellspacing="0" ><tr><td width="19"> </td><td align="left" >Staff Leaves</td></tr></table></div>
                                 <ul class="leftMenus">    
                                        <li class="leftMenusTop"></li>
                                        <li class="litabs">Leave Types<span class="usedCount"  id="spanleavetypescount"></span></li>
                                        <li class="litabs">Filter</li>
                                        <li class="leftMenusDownLoad">Download 
                                        <span class="downloadtemplateimage" onclick="OnTemplateDownloadClick();"></span> <span class="downloaddataimage"" onclick="OnDataDownloadClick(0,new Date().getMonth(),new Date().getFullYear());"></span>
                                         <div class="leftMenusDownLoad"><span class="templateDownloadicon"></span>Template Download
                                         <span class="downloadtemplateimage" onclick="OnTemplateDownloadClick();"></span></div>
                                         <div class="leftMenusDownLoad"><span class="downloaddataicon"></span>Data Download
                                         <span class="downloaddataimage"" onclick="OnDataDownloadClick(0,new Date().getMonth(),new Date().getFullYear());"></span></div>

                                        </li>
                                        <li class="leftMenusDownLoad"><span class="uploadicon"></span>Upload</li>
                                        <li class="leftMenusBottom"></li>
                                        </ul>
                                        <br />
                               <asp:DropDownList ID="ddlDept" runat="server"></asp:DropDownList>
                               <asp:DropDownList ID="ddlMonth" runat="server"></asp:DropDownList></div>
                            <asp:DropDownList ID="ddlYear" runat="server"></asp:DropDownList>
                                <div  id="leftMenuLeaveTypeTab" class="buttonpannel" style="display:none;float:right;margin-top:3px;margin-right:3px;width:79%;height:100%;overflow:auto;">
                                <div class="buttonpannelheader">Leave Types</div>
                                     <div class="buttonpannelbody">
                                                
                                                        <div class="paramD">Name<input type="text" name="LeaveName" id="txtleavename" maxlength="100"  />
                                                                            </div>
                                                                            
                                                        
                                                        <div class="paramD">
                                                        Short Name<input type="text" name="LeaveName"   id="txtleaveShortname" maxlength="10" />
                                                        </div>
                                                                
                                                       
                                                       <div class="paramD"><input type="submit" value="Save" class="savebuttonstyle" id="btnSaveLeaveType" onclick="OnSaveClick()" /><input type="submit" value="Reset" class="resetbuttonstyle" onclick="OnResetClick()" /></div>
                                       
                                    </div>
                                <div id="leaveCount" style="display: none; padding-top: 5px;">
                                    </div>
                                             
                                           </div>
                                <div  id="leftMenuBrowseTab" class="buttonpannel" style="display:none;float:right;margin-top:3px;margin-right:3px;width:79%">
                                 <div class="buttonpannelheader">Filter</div>
                                 <div class="buttonpannelbody">
                                                <div class="paramD">Department
                                                <select   id='ddldepartment'></select>
                                                </div>
                                             
                                                 <div class="paramD">Month
                                                    <select   id='ddlmonthfilter' >
                                                    <option value="0">-All-</option><option value="1">January</option>
                                                    <option value="2">February</option>
                                                    <option value="3">March</option>
                                                    <option value="4">April</option>
                                                    <option value="5">May</option>
                                                    <option value="6">June</option>
                                                    <option value="7">July</option>
                                                    <option value="8">August</option>
                                                    <option value="9">September</option>
                                                    <option value="10">October</option>
                                                    <option value="11">November</option>
                                                    <option value="12">December</option>
                                                    </select>
                                                </div>
                                             
                                                <div class="paramD">Year
                                                    <select   id='ddlYear'></select>
                                                </div>
                                                
                                              <div class="paramD">
                                             <input type="submit" name="btnLast" value="Search" class="savebuttonstyle" onclick="GetStaffLeaves();" />
                                              </div>
                                                
                                   </div></div></div>
    <table style="clear:both" cellpadding="2" cellspacing="0">
        <tr><td>Leave Type</td><td><div id="divLeaveTypes"></div></td></tr>
        <tr><td>Designation Type</td><td><select id="ddlDesigType" onchange="FillDesignations()"><option value="0">-All-</option>
            <option value="A">Administrative</option><option value="T">Teaching</option><option value="H">Add/Span to staffs list</option>
            <option value="E">Head Of Department</option><option value="P">Heads of professional development</option></select></td></tr>
        <tr><td>Designation</td><td><div id="divDesignations"></div></td></tr>
        <tr><td>Employee</td><td><div id="divEmployees"></div></td></tr>
        <tr><td>From</td><td><input type="text" id="txtFromDate" class="datePicker" /> To <input type="text" id="txtToDate" class="datePicker" />
            Half Day <select id="ddlHalfDay"><option value="">-None-</option><option value="F">First day</option><option value="L">Last day</option></select>
            <input type="hidden" id="hfSlno" value="0" />
            <input type="button" value="Apply" class="buttonStyle" onclick="OnApplyLeaveClick()" />
            <input type="button" value="New" class="buttonStyle" onclick="OnNewLeaveClick()" />
            <span id="spnLeaveError" class="errorStyle"></span></td></tr>
    </table>
    <div id="divLeaves"></div>
<script type="text/javascript">
    var ddlDept = "#<%= ddlDept.ClientID %>";
    $("#ddldepartment").html($(ddlDept).html()).val($(ddlDept).val());
    setDepartmentDropDownStatus("ddldepartment");
    $(function () { $(".datePicker").datepicker(); });
    $(document).on("click", ".litabs", function () {
        var panel = $(this).text().indexOf("Filter") == 0 ? "#leftMenuBrowseTab" : "#leftMenuLeaveTypeTab";
        $(".buttonpannel").not(panel).hide();
        $(panel).toggle();
    });
    function FillLeaveTypes() {
        Ajax.StaffLeaves.LoadLeaveTypes(function (res) {
            $("#divLeaveTypes").html(res.value);
            $("#spanleavetypescount").html($("#ddlLeaveType option").length);
            GetStaffLeaves();
        }, OnFailure);
    }
    function OnSaveClick() {
        var name = $.trim($("#txtleavename").val()), shortName = $.trim($("#txtleaveShortname").val());
        if (name == "" || shortName == "")
            return $("#leaveCount").html("Enter the leave and its short name").show();
        Ajax.Employee_LeavesMaster.SaveLeaveTypes(0, name, shortName, "0", "P", "N", "N", "N", function (res) {
            if (res.value == "") {
                OnResetClick();
                $("#leaveCount").html("Saved successfully").show();
                FillLeaveTypes();
            }
            else
                $("#leaveCount").html(res.value == "2627" ? "Leave already exists." : res.value).show();
        }, OnFailure);
    }
    function OnResetClick() {
        $("#txtleavename, #txtleaveShortname").val("");
        $("#leaveCount").html("").hide();
    }
    function OnTemplateDownloadClick() {
        window.location = "staffleaves.aspx?download=template";
    }
    function OnDataDownloadClick(deptId, month, year) {
        window.location = "staffleaves.aspx?download=data&dept=" + deptId + "&month=" + (month + 1) + "&year=" + year;
    }
    function FillDesignations() {
        Ajax.StaffLeaves.LoadDesignations($("#ddlDesigType").val(), function (res) { $("#divDesignations").html(res.value); FillEmployees(); }, OnFailure);
    }
    function FillEmployees() {
        $("#ddldepartment").val($(ddlDept).val());
        Ajax.StaffLeaves.LoadEmployees($("#ddlDesignations").val() || 0, $(ddlDept).val(), function (res) {
            $("#divEmployees").html(res.value);
            GetStaffLeaves();
        }, OnFailure);
    }
    function OnEmployeeClick() {
        OnNewLeaveClick();
        GetStaffLeaves();
    }
    // The Filter's department chooses the employees; its month keeps the leaves that fall in that month.
    function GetStaffLeaves() {
        if ($("#ddldepartment").val() != $(ddlDept).val()) {
            $(ddlDept).val($("#ddldepartment").val());
            return FillEmployees();
        }
        var leaveId = $("#ddlLeaveType").val(), empId = $("#ddlEmployees").val(), month = +$("#ddlmonthfilter").val();
        if (!leaveId || !empId)
            return $("#divLeaves").html("");
        Ajax.StaffLeaves.GetExistingLeaves(leaveId, empId, $("#ddlYear").val(), _allowEdit, _allowDelete, function (res) {
            $("#divLeaves").html(res.value);
            if (month)
                $("#TblEmpLeaves tr.gvItemStyleNew").filter(function () {
                    var cells = $(this).children("td"), from = cells.eq(1).text().split("/"), to = cells.eq(2).text().split("/");
                    return from.length == 3 && +from[1] != month && +to[1] != month;
                }).remove();
        }, OnFailure);
    }
    function OnNewLeaveClick() {
        $("#hfSlno").val("0");
        $("#txtFromDate, #txtToDate, #ddlHalfDay").val("");
        $("#spnLeaveError").html("");
    }
    function OnEditEmpLeave(el) {
        var cells = $(el).closest("tr").children("td");
        $("#hfSlno").val(cells.eq(0).text());
        $("#txtFromDate").val(cells.eq(1).text());
        $("#txtToDate").val(cells.eq(2).text());
        $("#ddlHalfDay").val(cells.eq(4).text());
    }
    function OnApplyLeaveClick() {
        if (!$("#ddlEmployees").val())
            return $("#spnLeaveError").html("Select an employee");
        if ($("#txtFromDate").val() == "" || $("#txtToDate").val() == "")
            return $("#spnLeaveError").html("Enter the from and to dates");
        Ajax.StaffLeaves.InsUpdtEmpLeave($("#hfSlno").val(), $("#ddlEmployees").val(), $("#ddlLeaveType").val(), $("#txtFromDate").val(), $("#txtToDate").val(),
            $("#ddlHalfDay").val(), function (res) {
                if (res.value == "") {
                    OnNewLeaveClick();
                    GetStaffLeaves();
                }
                else
                    $("#spnLeaveError").html(res.value);
            }, OnFailure);
    }
    function _onDeleteClick(slno) {
        if (confirm("Delete this leave?"))
            Ajax.StaffLeaves.DeleteStaffLeave(slno, $("#ddlEmployees").val(), $("#ddlLeaveType").val(), function (res) {
                if (res.value == "")
                    GetStaffLeaves();
                else
                    $("#spnLeaveError").html(res.value);
            }, OnFailure);
    }
</script>
</asp:Content>
