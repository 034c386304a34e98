<%@ Page Title="Staff Leaves" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="staffleaves.aspx.cs" Inherits="StaffLeaves" %>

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
</asp:Content>
