using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.UI.WebControls;

/// <summary>Helpers that several pages share.</summary>
public class General
{
    /// <summary>"anita rao" → "Anita Rao".</summary>
    public static string ToProperCase(string s)
    {
        return CultureInfo.InvariantCulture.TextInfo.ToTitleCase((s ?? "").Trim().ToLowerInvariant());
    }

    /// <summary>"dd/MM/yyyy" → "dd-MMM-yyyy".</summary>
    public static string DateConversion(string date)
    {
        return DateTime.ParseExact(date.Trim(), "dd/MM/yyyy", CultureInfo.InvariantCulture).ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture);
    }

    /// <summary>The time now in India (UTC+05:30).</summary>
    public static DateTime ConvertUTCTimeToIndianTime()
    {
        return DateTime.UtcNow.AddMinutes(330);
    }

    /// <summary>"Jan" … "Dec".</summary>
    public static List<string> MonthsList()
    {
        List<string> months = new List<string>();
        for (int i = 1; i <= 12; i++) months.Add(GetMonthName(i, true));
        return months;
    }

    /// <summary>The month's name, short ("Jan") or full ("January").</summary>
    public static string GetMonthName(int month, bool shortName)
    {
        return shortName ? CultureInfo.InvariantCulture.DateTimeFormat.GetAbbreviatedMonthName(month) : CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(month);
    }

    /// <summary>For a staff user (level other than 1): selects their own department and disables the list.</summary>
    public static void SetStaffDepartment(DropDownList list)
    {
        HttpContext context = HttpContext.Current;
        if (Convert.ToInt32(context.Session["LevelId"]) == 1)
            return;
        DataTable dt = new NsCAPDAL.CAPEmpDAL().GetEmployeeByCode(Convert.ToString(context.Session["EmpCode"]));
        if (dt.Rows.Count == 0)
            return;
        list.SelectedValue = dt.Rows[0]["DepartmentId"].ToString();
        list.Enabled = false;
    }
}
