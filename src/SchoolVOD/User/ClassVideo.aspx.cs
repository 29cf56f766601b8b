/*
 * On a first request from a logged-in user, fills three data lists from the User_ClassVideo
 * procedure, with the @Type value Class, Subject or Tag choosing which result set is returned.
 * Users who are not logged in are sent to the site login page.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;

public partial class User_ClassVideo : System.Web.UI.Page
{
    VOD MyVOD = new VOD();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (!MyVOD.CheckUserLogin())
            {
                Response.Redirect("../Login.aspx");
            }
            else
            {
                // Each list is bound from its own reader before the next query runs, so each
                // reader is read by its DataBind call before another is opened.
                DLClass.DataSource = SqlServer.ExecuteReader(CommandType.StoredProcedure, "User_ClassVideo",
                    new SqlParameter("@Type","Class")
                    );
                DLClass.DataBind();

                DLSubject.DataSource = SqlServer.ExecuteReader(CommandType.StoredProcedure, "User_ClassVideo",
                    new SqlParameter("@Type","Subject")
                    );
                DLSubject.DataBind();

                DLTag.DataSource = SqlServer.ExecuteReader(CommandType.StoredProcedure, "User_ClassVideo",
                    new SqlParameter("@Type", "Tag")
                    );
                DLTag.DataBind();
             
            }
        }
    }
}
