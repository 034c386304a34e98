/*
 * Ajax call that returns the staff payslip for a month and year, built for the session's UserId,
 * or the code 'SE' when the session holds no LevelId.
 */
using System;

public partial class Employee_rptstaffpayslip : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(Employee_rptstaffpayslip));
    }

    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.Read)]
    public string ShowStaffPayslip(int month,int year)
    {
        if (Session["LevelId"] != null)
        {
            General gen = new General();
            return gen.GenerateStaffPayslip(year, month, "0", "", Session["UserId"].ToString(), true, "A");
        }
        else
        {
            return "SE";
        }
    }
}
