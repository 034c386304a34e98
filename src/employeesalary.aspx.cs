/*
 * Serves a page for editing salary head values per employee through two Ajax-callable methods. On
 * first load the department list is bound with an extra '-All-' entry whose value is 0.
 * ShowEmployees reads three tables for a department: employees, salary heads and stored employee
 * salary values. It returns an HTML grid with one text input per employee and head, prefilled with
 * the stored value or 0. SaveEmpSalHeads takes the grid's values back as delimited strings,
 * rebuilds them into a typed DataTable and hands it to the data layer along with the raw employee
 * id list.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using NsCAPDAL;
using Ajax;

public partial class Employee_employeesalary : System.Web.UI.Page
{
    /// <summary>
    /// Each Ajax method sets this to a new instance before use, so nothing stored here carries from
    /// one call to the next.
    /// </summary>
    CAPEmpDAL objEmp;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registered on every request, postback or not, so the Ajax methods below stay callable
        // from the rendered page.
        Utility.RegisterTypeForAjax(typeof(Employee_employeesalary));

        if (!IsPostBack)
        {
            // The master page's body element; the onload handler is attached only when that
            // control is found.
            HtmlGenericControl bodytag = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (bodytag != null)
            {
                bodytag.Attributes.Add("onload", "_onBodyLoad()");
            }

            CAPAdminDAL objAdmin = new CAPAdminDAL();
            DataTable dtTemp = objAdmin.GetDepartments(0);
            if (dtTemp != null)
            {
                // The '-All-' row is inserted at index 0 so it is listed first and becomes the
                // default selection, carrying DepartmentId 0.
                DataRow dr = dtTemp.NewRow();
                dr["DepartmentId"] = 0;
                dr["DepartmentName"] = "-All-";
                dtTemp.Rows.InsertAt(dr, 0);

                ddlDepartments.DataTextField = "DepartmentName";
                ddlDepartments.DataValueField = "DepartmentId";
                ddlDepartments.DataSource = dtTemp;
                ddlDepartments.DataBind();
            }
        }
    }

    [AjaxMethod()]
    public string ShowEmployees(int DeptId,string TorN)
    {

        StringBuilder strResult = new StringBuilder();
        
        objEmp = new CAPEmpDAL();
        DataSet dsTemp = objEmp.GetEmployeeSalaryHeadsByDept(DeptId,TorN);
        
        // Exactly three result tables are required; a null set or any other count falls through to
        // the database error text.
        if (dsTemp != null && dsTemp.Tables.Count == 3)
        {
            DataTable dtEmp = dsTemp.Tables[0];
            DataTable dtSalHeads = dsTemp.Tables[1];
            DataTable dtEmpSal = dsTemp.Tables[2];

            if (dtEmp.Rows.Count == 0)
            {
                return strResult.Append("<span class='style24'>No employees</span>").ToString();
            }

            if (dtSalHeads.Rows.Count == 0)
            {
                return strResult.Append("<span class='style24'>No salary heads</span>").ToString();
            }


            // This hidden first header cell lines up with the hidden checkbox cell of each data
            // row, keeping column positions aligned.
            strResult.Append("<table width='95%' class='popupTable' cellspacing='0' cellpadding='2' id='tblEmployees'>");
            strResult.Append("<tr class='gvHeaderStyle' align='left'>");
            strResult.Append("<td style='display:none;width:5%'></td>");
            strResult.Append("<td style='width:10%'>Emp.Code</td>");
            strResult.Append("<td style='width:30%'>Emp.Name</td>");

            foreach (DataRow drSalHead in dtSalHeads.Rows)
            {
                // Each head column's title attribute holds its HeadId; the second header line
                // reads 'Amount' for type 'A' and '% BASIC' for every other type.
                strResult.Append("<td title='" + drSalHead["HeadId"].ToString() + "' align='center'><div style='padding:2px; width:100%'>" + drSalHead["HeadName"].ToString() + "</div>");
                strResult.Append("<div style='width:80%; padding:2px; border-top-style:solid;border-top-color:#cccccc; border-top-width:1px;'>");
                if (drSalHead["Type"].ToString() == "A")
                {
                    strResult.Append("Amount");
                }
                else
                {
                    strResult.Append("% BASIC");
                }
                strResult.Append("</div>");
                strResult.Append("</td>");
            } //head loop

            
            strResult.Append("</tr>");

            // i is the 1-based row counter, used both in the checkbox id (chk_1, chk_2, ...) and
            // as the visible serial number before the employee code.
            int i = 1;
            foreach (DataRow drEmp in dtEmp.Rows)
            {
                strResult.Append("<tr align='left'>");

                int EmpId = Convert.ToInt32(drEmp["EmployeeId"]);
                strResult.Append("<td align='center' style='display:none;'><input type='checkbox' id='chk_" + i + "'  title='" + EmpId + "' checked='checked' onclick='_onCheckSelect(this)'/></td>");
                strResult.Append("<td>" + i.ToString() + ".&nbsp;" + drEmp["EmployeeCode"].ToString() + "</td>");
                strResult.Append("<td>" + HttpUtility.HtmlEncode(drEmp["EmployeeName"].ToString()) + "</td>");

                foreach (DataRow drSalHead in dtSalHeads.Rows)
                {
                    // check employee salary head already exist
                    DataRow[] dr = dtEmpSal.Select("EmployeeId=" + EmpId + " And SalaryHeadId=" + drSalHead["HeadId"].ToString());
                    // When no stored row matches this employee and head, or a stored column is
                    // DBNull, the value stays 0.
                    double dAmount = 0;
                    double dPercent = 0;
                    if (dr.Length > 0)
                    {
                        if (dr[0]["Amount"] != DBNull.Value)
                        {
                            dAmount = Convert.ToDouble(dr[0]["Amount"]);
                        }

                        if (dr[0]["Percent"] != DBNull.Value)
                        {
                            dPercent = Convert.ToDouble(dr[0]["Percent"]);
                        }
                    }


                    strResult.Append("<td align='center'>");
                    if (drSalHead["Type"].ToString() == "A")
                    {
                        // Input ids follow Amount_{HeadId}_{EmployeeId}, for example Amount_3_42
                        // for head 3 and employee 42; the title repeats the starting value.
                        strResult.Append("<input type='text' id='Amount_" + drSalHead["HeadId"].ToString() + "_" + EmpId + "'  onclick=\"selectContent(this)\"  title='" + dAmount.ToString() +"' value='" + dAmount.ToString() + "' style='text-align:right;width:75px'/>&nbsp;");
                    }
                    else
                    {
                        // Heads not of type 'A' get a Percent_{HeadId}_{EmployeeId} input, filled
                        // from the Percent column instead.
                        strResult.Append("<input type='text' id='Percent_" + drSalHead["HeadId"].ToString() + "_" + EmpId + "' onclick=\"selectContent(this)\"  title='" + dPercent.ToString() +"' value='" + dPercent.ToString() + "' style='text-align:right;width:75px'/>");
                    }
                    strResult.Append("</td>");
                } // sal head loop

                strResult.Append("</tr>");
                i++;
            } // emp loop
            strResult.Append("</table><br>");
            strResult.Append("<input type='button' value='Save' class='buttonStyle' onclick='_onSaveClick()'/>&nbsp;<input type='button' value='Cancel' class='buttonStyle' onclick='_onCancelClick();'/><br>");
        }
        else
        {
            strResult.Append("<span class='style24'>Sorry, database error !</span>");
        }

        return strResult.ToString();
    }

    [AjaxMethod()]
    public string SaveEmpSalHeads(string strEmpIds,string strSalHeadIds,string strAmounts,string strPercents)
    {
        // One row per employee and head; string inputs are converted to each column's type on
        // assignment, so head ids must fit a Byte (0 to 255) and text that cannot convert raises
        // an exception.
        DataTable dt = new DataTable();
        dt.Columns.Add("EmployeeId", Type.GetType("System.Int32"));
        dt.Columns.Add("SalaryHeadId", Type.GetType("System.Byte"));
        dt.Columns.Add("Amount", Type.GetType("System.Double"));
        dt.Columns.Add("Percent", Type.GetType("System.Decimal"));

        // Employee and head ids are comma lists, while amounts and percents hold one comma list
        // per employee joined by '|'. For example, strEmpIds '5,7,' with strAmounts
        // '10,20,|30,40,|' gives employee 5 the amounts 10 and 20 for the first two heads.
        string[] strArrEmpIds = strEmpIds.Split(',');
        string[] strArrHeadIds = strSalHeadIds.Split(',');
        string[] strArrAmounts = strAmounts.Split('|');
        string[] strArrPercents = strPercents.Split('|');

        // Both loops stop one short of the split length, so the element after the final separator
        // is never read; '5,7,' splits into three parts and j covers only 0 and 1.
        for (int j = 0; j < (strArrEmpIds.Length - 1); j++)
        {
            string[] strAmount = strArrAmounts[j].Split(',');
            string[] strPercent = strArrPercents[j].Split(',');

            for (int i = 0; i < (strArrHeadIds.Length - 1); i++)
            {
                DataRow dr = dt.NewRow();
                dr["EmployeeId"] = strArrEmpIds[j];
                dr["SalaryHeadId"] = strArrHeadIds[i];
                // Amounts and percents are picked by head position i, so each employee's list must
                // follow the head order of strSalHeadIds.
                dr["Amount"] = strAmount[i];
                dr["Percent"] = strPercent[i];
                dt.Rows.Add(dr);
            }
        }

        objEmp = new CAPEmpDAL();
        // The unsplit employee id list is passed along with the rows, and the data layer's string
        // result is returned unchanged.
        return objEmp.SaveEmployeeSalaryHeads(strEmpIds,dt);
    }
}
