/*
 * Fills the leave filter drop-downs for departments, months and years on the first request only;
 * later postbacks keep their items through view state. Departments come from the data layer
 * filtered by the session's employee type, months are fixed, and years come from a second
 * data-layer list.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

public partial class StaffLeaves : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        NsCAPDAL.CAPSetupDAL objSetup = new NsCAPDAL.CAPSetupDAL();
        // Filling only when the page is not a postback keeps the items from being added again,
        // which would duplicate every month entry and reset the user's choices.
        if (!Page.IsPostBack)
        {
            // Session["empType"] must hold exactly one character: char.Parse throws on empty or
            // longer text, and a missing session entry throws on ToString.
            DataTable dtList = objSetup.GetDepartments("GetDepartment", 0, char.Parse(Session["empType"].ToString()));
            if (dtList.Rows.Count > 0)
            {
                // The "-All-" entry, value 0, is offered only when there are two or more
                // departments; with a single row that department is bound alone and becomes the
                // only choice.
                if (dtList.Rows.Count > 1)
                {
                    ddlDept.DataSource = dtList;
                    ddlDept.DataValueField = "DepartmentId";
                    ddlDept.DataTextField = "Department";
                    ddlDept.DataBind();
                    ddlDept.Items.Insert(0, new ListItem("-All-", "0"));
                }
                else
                {
                    ddlDept.DataSource = dtList;
                    ddlDept.DataValueField = "DepartmentId";
                    ddlDept.DataTextField = "Department";
                    ddlDept.DataBind();
                }
            }
            // Value 0 stands for all months and 1 to 12 are the calendar months, so the value can
            // be read as a month number.
            ddlMonth.Items.Add(new ListItem("-All-", "0"));
            ddlMonth.Items.Add(new ListItem("January", "1"));
            ddlMonth.Items.Add(new ListItem("February", "2"));
            ddlMonth.Items.Add(new ListItem("March", "3"));
            ddlMonth.Items.Add(new ListItem("April", "4"));
            ddlMonth.Items.Add(new ListItem("May", "5"));
            ddlMonth.Items.Add(new ListItem("June", "6"));
            ddlMonth.Items.Add(new ListItem("July", "7"));
            ddlMonth.Items.Add(new ListItem("August", "8"));
            ddlMonth.Items.Add(new ListItem("September", "9"));
            ddlMonth.Items.Add(new ListItem("October", "10"));
            ddlMonth.Items.Add(new ListItem("November", "11"));
            ddlMonth.Items.Add(new ListItem("December", "12"));

            // dtList is reused for the year list, and the year drop-down stays empty when no rows
            // come back.
            dtList = objSetup.GetSTF_Usp_YearMntList();
            if (dtList.Rows.Count > 0)
            {
                ddlYear.DataSource = dtList;
                ddlYear.DataValueField = "Year_No";
                ddlYear.DataTextField = "Year_Name";
                ddlYear.DataBind();
            }
        }
    }


}
