/*
 * Admin page for adding video categories. Page_Load redirects any request whose admin login check
 * fails. btnAdd_Click trims the entered name, inserts it through the Admin_Class stored procedure
 * with the Add action, clears the box and rebinds GridViewClass. Exceptions show a generic
 * message.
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


public partial class Admin_Admin_Class : System.Web.UI.Page
{
    VOD MyVOD = new VOD();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack || !MyVOD.CheckAdminLogin())
        {
            if (!MyVOD.CheckAdminLogin())
            {
                Response.Redirect("Admin_Login.aspx");
            }
        }
    }
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        try
        {
            if (string.IsNullOrEmpty(ClassName.Text))
            {
                MessageBox.Show("错误提示：请输入视频分类名称！");
            }
            else
            {
                SqlServer.ExecuteNonQuery(CommandType.StoredProcedure, "Admin_Class", new SqlParameter[] { new SqlParameter("@ClassName", ClassName.Text.Trim()), new SqlParameter("@Action", "Add") });
                ClassName.Text = "";
                MessageBox.Show("视频分类成功添加！");
                // Rebinding makes the grid query its data source again, so the list includes the
                // category just added.
                GridViewClass.DataBind();
            }
        }
        catch
        {
            MessageBox.Show("错误提示：程序出现异常！");
        }
    }
}
