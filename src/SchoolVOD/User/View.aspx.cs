/*
 * After a login check on first load, binds the notice named by the ID query value, as returned by
 * the User_Affiche procedure, to DLView.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class User_View : System.Web.UI.Page
{
    VOD MyVOD = new VOD();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            bool blnLogin = MyVOD.CheckUserLogin();
            if (blnLogin == false) //验证用户是否登录
            {
                Response.Redirect("../Login.aspx");
                return;
            }
            //加载公告
            DLView.DataSource = SqlServer.ExecuteReader(CommandType.StoredProcedure, "User_Affiche", new SqlParameter("@ID", Request.QueryString["ID"].ToString()));
            DLView.DataBind();
        }
    }
}
