/*
 * Lets a logged-in administrator add an announcement. Page_Load sends any request that fails the
 * admin login check to the login page. btnOK_Click requires both a title and editor content, then
 * passes them as parameters to the Admin_Affiche stored procedure with the Add action. On success
 * both inputs are cleared so the form is ready for the next entry, and any exception is reported
 * only as a generic message box.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using FredCK.FCKeditorV2;

public partial class Admin_Admin_Affiche_Add : System.Web.UI.Page
{
    VOD MyVOD = new VOD();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Taken together the two tests redirect any request whose login check fails, whether it is
        // a first load or a postback.
        if (!IsPostBack || !MyVOD.CheckAdminLogin())
        {
            if (!MyVOD.CheckAdminLogin())
            {
                Response.Redirect("Admin_Login.aspx");
              
            }
        }
    }
    protected void btnOK_Click(object sender, EventArgs e)
    {
        try
        {
            if (string.IsNullOrEmpty(Title.Text))
            {
                MessageBox.Show("错误提示：请输入公告标题！");
            }
            else
            {
                if (string.IsNullOrEmpty(Editor.Value))
                {
                    MessageBox.Show("错误提示：请输入公告内容！");
                }
                else
                {
                    SqlServer.ExecuteNonQuery(CommandType.StoredProcedure, "Admin_Affiche", new SqlParameter[] { new SqlParameter("@Title", Title.Text), new SqlParameter("@Content", Editor.Value), new SqlParameter("@Action", "Add") });
                    Title.Text = "";
                    Editor.Value = "";
                    MessageBox.Show("恭喜：添加公告成功！");
                }
            }
        }
        catch
        {
            MessageBox.Show("抱歉：程序出现异常！");
        }
    }
}
