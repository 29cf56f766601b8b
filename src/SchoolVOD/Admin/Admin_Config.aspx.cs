using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
public partial class Admin_Admin_Config : System.Web.UI.Page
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
            else
            {
                SqlDataReader dr = SqlServer.ExecuteReader(CommandType.StoredProcedure, "Admin_Config", new SqlParameter[] { new SqlParameter("@Action", "List") });

                // Each row read overwrites the form fields, so if several rows came back the last
                // one would win.
                while (dr.Read())
                {
                    Copyright.Text = dr["Copyright"].ToString();
                    UserActive.SelectedValue = dr["RegActive"].ToString();
                    VideoActive.SelectedValue = dr["VideoActive"].ToString();
                    PageSize.Text = dr["PageSize"].ToString();
                }
                dr.Dispose();
            }
        }
    }
    protected void btnOK_Click(object sender, EventArgs e)
    {
        try
        {   
            if (string.IsNullOrEmpty(Copyright.Text))
            {
                MessageBox.Show("错误提示：版权声明不能为空！");        
                return;
            }
            else
            {
                if (string.IsNullOrEmpty(PageSize.Text))
                {
                    MessageBox.Show("错误提示：翻页设置为能为空！");
                    return;
                }
                else
                {
                    // The pattern accepts only digit strings with at least one non-zero digit: 20
                    // and 007 pass, while 0, 000 and -5 are rejected.
                    if (!Regex.IsMatch(PageSize.Text, "^[0-9]*[1-9][0-9]*$"))
                    {
                        MessageBox.Show("错误提示：翻页设置应为数字！");
                        return;
                    }
                    else
                    {
                        SqlServer.ExecuteNonQuery(CommandType.StoredProcedure, "Admin_Config", new SqlParameter[] { new SqlParameter("@Action", "Update"), new SqlParameter("@Copyright", Copyright.Text), new SqlParameter("@RegActive", UserActive.SelectedValue), new SqlParameter("@VideoActive", VideoActive.SelectedValue), new SqlParameter("@PageSize", PageSize.Text) });
                    }
                }
            }

            // Name and password are optional. Each is written in its own call only when its box is
            // non-empty, after the settings update has already run, so blank boxes keep the stored
            // values.
            if (!string.IsNullOrEmpty(AdminName.Text))
            {
                SqlServer.ExecuteNonQuery(CommandType.StoredProcedure, "Admin_Config", new SqlParameter[] { new SqlParameter("@Action", "AdminName"), new SqlParameter("@AdminName", AdminName.Text) });
            }

            if (!string.IsNullOrEmpty(AdminPassword.Text))
            {
                // The password is stored as an MD5 hex string, the same form the login page
                // compares the typed password against.
                SqlServer.ExecuteNonQuery(CommandType.StoredProcedure, "Admin_Config", new SqlParameter[] { new SqlParameter("@Action", "AdminPassword"), new SqlParameter("@AdminPassword", FormsAuthentication.HashPasswordForStoringInConfigFile(AdminPassword.Text, "MD5")) });
            }

            MessageBox.Show("恭喜：系统设置成功完成！");
            AdminName.Text = "";
            AdminPassword.Text = "";
        }
        catch
        {           
            MessageBox.Show("错误提示：系统出现异常！");      
        }

    }
}
