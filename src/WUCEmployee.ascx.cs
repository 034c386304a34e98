using System;
using System.Data;
using System.Text;
using System.Web;

/// <summary>The filters of a report on employees: department, designation, code, dates, type.</summary>
public partial class WUCEmployee : System.Web.UI.UserControl
{
    protected string Options(DataTable dt, string valueField, string textField)
    {
        StringBuilder sb = new StringBuilder();
        foreach (DataRow dr in dt.Rows)
            sb.Append("<option value='" + dr[valueField] + "'>" + HttpUtility.HtmlEncode(dr[textField].ToString()) + "</option>");
        return sb.ToString();
    }
}
