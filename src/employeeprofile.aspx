<%@ Page Title="Employee Profile" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    CodeBehind="employeeprofile.aspx.cs" Inherits="Employee_employeeprofile" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <div id="divProfile"></div>
    <script type="text/javascript">
        function onBodyLoad(empCode, levelId, otherEmployee) {
            Ajax.Employee_employeeprofile.ShowEmployeeProfile(empCode, function (res) { $("#divProfile").html(res.value); }, OnFailure);
        }
    </script>
</asp:Content>
