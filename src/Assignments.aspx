<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeBehind="Assignments.aspx.cs"
    Inherits="Employee_Assignments" Title="Untitled Page" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">

<script language="javascript" type="text/javascript">
var  show = 'hide';
var employees = new Array();
function _onBodyLoad()
{
  Ajax.Employee_Assignments.showDesignations(function (res) { $('#result1').html(res.value); });
  
  if (show == 'hide')
  {
      $("#span1").hide();
      $('#<%=txtAssignment.ClientID%>').hide();
      $('#<%=txtAssignment.ClientID%>').show();
     $("#btnSave4").show();
     $("#btnSave3").show();
      show = 'show';
  }
}


function saveassignment()
{
 
  var _txtassignment = $('#<%=txtAssignment.ClientID%>').val('');
      $("#span1").hide();
      $('#<%=txtAssignment.ClientID%>').hide();
      $("#btnSave1").hide();
      $("#btnSave4").show();
      $("#btnSave3").show();
      $("#result5").hide();
      $("#result3").hide();
      }
 
function _showAssign()
{
     $("#reportId").html('');
     $("#btnSave4").hide();
      $("#btnSave3").hide();
   desiglist = "";
   $('#result1').html('');
   $('#spanError').html("&nbsp;");
   var _flag = false;
   $('#tblStaff input[type=checkbox]').each (function()
   {
      if (this.checked)
      {
          _flag = true;
      }
        
      $("#btnSave2").hide();
      $('#span1').show();
       $('#<%=txtAssignment.ClientID%>').show();  
   });
  
  if (_flag == false)
  {
    $('#spanError').html("Please select atleast one employee from the list..!");
    $("#btnSave2").show();
  }
  else
  {
      employees = $('#tblStaff input:checked').map(function()
     {
        return $(this).attr('id');
     }).get();
  
     $('#btnSave1').show();
     $("#result5").hide();
     $("#result3").hide();
   }
}
 

  
function _showStaff()
{
   desiglist = "";
   $('#result2').html('');
   $('#spanError').html("&nbsp;");
   $('#btnSave3').hide();
   $("#btnSave4").hide();
   $("#result4").hide();
   var _flag = false;
   $('#tblDesignations input[type=checkbox]').each (function()
   {
      if (this.checked)
      {
          _flag = true;
      }
   });
   
  if (_flag == false)
  {
    $('#spanError').html("Please select atleast one designation from the list..!");
  }
  else
  { 
    
    desigs = $('#tblDesignations input:checked').map(function()
    {
        return $(this).attr('title');
    }).get();
    
    $("#imgWait2").show();
    Ajax.Utility.Async = true;
    Ajax.Employee_Assignments.showstaff(desigs,_showStaff_CallBack);
  }
}

function _showStaff_CallBack(res)
{
   
    var result = res.value;
    $("#imgWait2").hide();
    $('#result2').html(result).fadeIn();
   
}


function _showDetails(ecode)
{
  $(".popHeader").html('Assignments');
    $("#popup").click();
           
    $("#imgWait").show();
    $("#result").html('');
    Ajax.Utility.Async = true;
    Ajax.Employee_Assignments.showDetails(ecode, _showDetails_CallBack);
   
  
}

function _showDetails_CallBack(res)
{
    var get_name;
    var get_id1;
    var get_id2;
    
    var result=res.value;
    $('#result').html(result).fadeIn();
    get_id1= $("#tblDetails input[id^='chk2_']:checked").attr('id');
    get_id2= $("#tblDetails input[id^='chk3_']:checked").attr('id');
     
    get_name = $("#tblDetails input[id^='chk2_']").attr('title');
    $("#reportId").html('');
    if (get_id1 != null)
    {
     $("#"+get_id1+"").attr("checked",true);
    }
    if (get_id2 != null)
    {
     $("#"+get_id2+"").attr("checked",true);
    }
    
    $("#imgWait").hide();
    
    

}
function _Assign()
{ 
  var res;
  var txtassignment;
   txtassignment = $('#<%=txtAssignment.ClientID%>').val(); 
   $('#result3').html('');
   if (txtassignment == '')
   {
     $('#result3').show();
     $('#result3').html("Please enter the assignment details..!");
   }
   else
   {  
     emplist = $('#tblStaff input:checked').map(function()
        { return $(this).attr('title');
      }).get();
     ecode = emplist.toString();
     if (emplist.length == 0)
     {
       $('#spanError').html("Please select atleast one employee from the list..!");
       return;
     }
     
     $("#imgWait4").show();
     Ajax.Utility.Async = true;
     Ajax.Employee_Assignments.saveAssignments( txtassignment,emplist,_Assign_CallBack); 
     $("#result3").html('');
     $("#result5").html('');
   }
}

function _Assign_CallBack(res)
{   
    if(res.value != null)
     $('#result5').html(res.value).fadeIn();
     $("#imgWait4").hide();
     $("#btnSave1").hide();
     $("#btnSave4").hide();
     $('#<%=txtAssignment.ClientID%>').val("");
}

function deleteAssignment()
{
  $("#spanError").html("&nbsp;");

    desiglist = "";
    assignments = "";
    
    var _ecode = $('#tblDetails input[type=checkbox]').eq(0).attr('title');
    var confmsg = confirm("Are you sure to delete the assignment..?"); 
    if (confmsg)
    {
        $('#tblDetails input:checked').each (function()
        {
           assignments = assignments + $(this).attr('name') + ",";      
        }); 
        
        if (assignments.length == 0)
        { 
          $('#spanError').html('Please select Assignment/Assignments to delete..!');
        }
        else
        { 
          $('#imgWait').show();
          Ajax.Utility.Async = true;
          Ajax.Employee_Assignments.deleteAssignments(assignments ,_ecode ,deleteAssignment_CallBack );
        }  
    }
}

function deleteAssignment_CallBack(res)
{
   if (res.value != null)
   {
     $("#reportId").html(res.value).fadeIn();
     _showDetails(res.value);
     $("#imgWait").hide();
   }
}

function changeStatus()
{
$("#spanError").html("&nbsp;");
desiglist = "";
    assignments = "";
    
    _ecode = $('#tblDetails input[type=checkbox]').eq(0).attr('title');
    var confmsg = confirm("Are you sure to change the status of assignment..?"); 
    if (confmsg)
    {
    
    $('#tblDetails input:checked').each (function()
    {
         assignments = assignments + $(this).attr('name') + ",";
      
    }); 
    
    if (assignments.length == 0)
    {
     $('#spanError').html('Please select Assignment/Assignments to close..!');
    }
    else
    {  
     
      $('#imgWait').show();
      Ajax.Utility.Async = true;
      Ajax.Employee_Assignments.changeStatus(assignments, _ecode,changeStatus_CallBack);
    
      
      $('#imgWait').hide();
    }
    }
}
function changeStatus_CallBack(res)
{
if (res.value != null)
   {
     $("#reportId").html(res.value).fadeIn();
     _showDetails(res.value);
     $("#imgWait").hide();
   }
}
function _collapseDiv(id, img)
{
    $("#" + id).toggle();
}
function _closePopup()
{
    $("#DivId").hide();
}
</script>

<input type="hidden" id="hdnReport" />
<input type="hidden" id="hdnPath" />
<table border="0" cellpadding="2" cellspacing="0" class="innerTable">
    <tr class="subMainHead">
         <td   >
            ASSIGNMENTS
        </td>
        <td align="right" >
            <img src="../Images/collapse.gif" alt="" style="cursor:hand" onclick="_collapseDiv('DivId', this);" border="0" />
        </td>
    </tr>
        <tr>
        <td colspan="2">
            <div id="DivId" style="display:none">
                <div class="floatingDiv">
                    <div id="divHeader" style="border:solid 1px black;width:99%;height:20px;background-color:White;cursor:move;">
                        <div id="divCaption" class="popHeader" style="float:left;">&nbsp;&nbsp;Login</div>
                        <div style="float:right;width:3%;">
                            <img id="imgPopClose" src="../Images/close.gif" title="Close" alt="Close" style="cursor:hand" onclick="_closePopup();"/>
                        </div>
                    </div>
                    <div id="divResult" class="popBody"><span style="color:Red;font-weight:bold;">&nbsp;</span></div>
                </div>
                <img id="popup" src="../Images/close.gif" style="display:none;position:absolute" />
            </div>
        </td>
    </tr>
        <tr>
            <td class="style12"><span class="style24">Designations </span></td>
            <td><img id="imgWait1" alt="Wait" src="../Images/Wait.gif" style="cursor:wait;display:none"/></td>
        </tr>
    <tr>
        <td valign="top" colspan="2" > 
            <div id="result1" style="text-align:center">
            </div>
        </td>
    </tr>
     <tr>
        <td><span style="color:red" id="spanError">&nbsp;</span></td>
        <td><img id="imgWait" alt="Wait" src="../Images/Wait.gif" style="cursor:wait;display:none"/>
        <img id="imgWait2" alt="Wait" src="../Images/Wait.gif" style="cursor:wait;display:none"/>
        <img id="imgWait3" alt="Wait" src="../Images/Wait.gif" style="cursor:wait;display:none"/>
        <img id="imgWait4" alt="Wait" src="../Images/Wait.gif" style="cursor:wait;display:none"/>

        
        </td>
    </tr>
   <tr>
        <td valign="top" colspan="2" > 
            <div id="result2" style="text-align:center">
            </div>
        </td>
    </tr> 
    <tr>
        <td valign="top" colspan="2"> 
            <div id="result3" style="text-align:center">
            </div>
        </td>
    </tr> 
     <tr>
        <td valign="top" colspan="2" > 
             
            <div id="result5" style="text-align:center">
            </div>
        </td>
    </tr>
   
  
   <tr>
     <td align="left" > <span class="style24" style="display:none" id="span1">Assignment</span></td>
     <td align="left" style="white-space:nowrap"> <asp:TextBox 
                    ID="txtAssignment" runat="server" TextMode="MultiLine"  
             style="width:250px;height:50px" Visible="True"></asp:TextBox> 
   </td>
   </tr>
   <tr>
        <td colspan="2" > 
            <input type="button" id="btnSave1" class="buttonStyle" value="Assign" onclick="_Assign()" />
                <input type="button" id="btnSave4" value="Save" class="buttonStyle" onclick="_showAssign()" />
                 <input type="button" id="btnSave3" value="Show Staff" class="buttonStyle" onclick="_showStaff()" />
<input type="button" id="btnCancel4" value="Cancel" class="buttonStyle" onclick="saveassignment()" />
           </td>
    </tr>
    <tr>
        <td valign="top" colspan="2"> 
            <div id="result4" style="text-align:center">
            </div>
        </td>
    </tr> 
    <tr>
        <td valign="top" colspan="2"> 
            <div id="result" style="text-align:center">
            </div>
        </td>
    </tr> 
    <tr>
        <td valign="top" colspan="2"> 
            <div id="reportId" style="text-align:center">
            </div>
        </td>
    </tr> 
</table>
</asp:Content>
