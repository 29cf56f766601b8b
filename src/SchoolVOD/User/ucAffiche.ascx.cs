/*
 * Binds the notices returned by User_Welcome with Action "Affiche" to DLAffiche on every load,
 * postbacks included, with no login check of its own.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class User_Affiche : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        DLAffiche.DataSource = SqlServer.ExecuteReader(CommandType.StoredProcedure, "User_Welcome", new SqlParameter("@Action", "Affiche"));
        DLAffiche.DataBind();
    }
}
