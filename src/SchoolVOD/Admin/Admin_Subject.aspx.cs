/*
 * Admin page for adding subject categories. Page_Load redirects any request whose admin login
 * check fails. btnAdd_Click trims the name, inserts it through the Admin_Subject procedure with
 * the Add action, clears the box and rebinds GridViewSubject. Exceptions show a generic message.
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

public partial class Admin_Admin_Subject : System.Web.UI.Page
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
            if (string.IsNullOrEmpty(SubjectName.Text))
            {
                MessageBox.Show("错误提示：请输入学科分类名称！");
            }
            else
            {
                SqlServer.ExecuteNonQuery(CommandType.StoredProcedure, "Admin_Subject", new SqlParameter[] { new SqlParameter("@SubjectName", SubjectName.Text.Trim()), new SqlParameter("@Action", "Add") });
                SubjectName.Text = "";
                MessageBox.Show("学科分类成功添加！");
                // Rebinding makes the grid query its data again, so the new subject appears at
                // once.
                GridViewSubject.DataBind();
            }
        }
        catch
        {
            MessageBox.Show("错误提示：程序出现异常！");
        }
    }
}
