<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WUCEmployee.ascx.cs" Inherits="WUCEmployee" %>
<div id="divFilters">
    <table cellpadding="2" cellspacing="0">
        <tr><td>Department</td><td><select id="ddlDepartment"><option value="0">-All-</option><%= Options(new NsCAPDAL.CAPAdminDAL().GetDepartments(0), "DepartmentId", "DepartmentName") %></select></td>
            <td>Designation</td><td><select id="ddlDesignation"><option value="0">-All-</option><%= Options(new NsCAPDAL.CAPAdminDAL().GetDesignations(0), "DesignationId", "Designation") %></select></td></tr>
        <tr><td>Employee Code</td><td><input type="text" id="txtEmpCode" /></td>
            <td>Employee Type</td><td><select id="ddlEmployeeType"><option value="A">-All-</option><option value="T">Teaching</option><option value="N">Non-teaching</option></select></td></tr>
        <tr><td>From</td><td><input type="text" id="txtFromDate" /></td><td>To</td><td><input type="text" id="txtToDate" /></td></tr>
        <tr><td colspan="4"><input type="button" value="Show" class="buttonStyle" onclick="_showSummary()" /></td></tr>
    </table>
</div>
