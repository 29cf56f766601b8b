/*
 * Plays one video for a logged-in administrator. On the first request it binds DLVideo to the rows
 * that the Admin_Video procedure returns for the ID query-string value with Action Play, and
 * anyone else is redirected to the admin login page.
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

public partial class Admin_VideoPlay : System.Web.UI.Page
{
    VOD MyVOD = new VOD();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (!MyVOD.CheckAdminLogin())
            {
                Response.Redirect("Admin_Login.aspx");
            }
            else
            {
                DLVideo.DataSource = SqlServer.ExecuteReader(CommandType.StoredProcedure, "Admin_Video",
                    new SqlParameter("@VideoID", Request.QueryString["ID"].ToString()),
                    new SqlParameter("@Action", "Play"));
                DLVideo.DataBind();
            }
        }
    }
}
