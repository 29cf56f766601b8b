/*
 * Checks administrator credentials. btnOK_Click requires both boxes to be filled, reads a stored
 * name and MD5 password hash from the Admin_Login procedure and compares them with the input. On a
 * match it sets Session["AdminLogin"] to OK and redirects to Admin_Main.aspx. On a mismatch it
 * reports which field was wrong and moves focus there.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Web.Security;


public partial class Admin_Admin_Login : System.Web.UI.Page
{
    VOD MyVOD = new VOD();
    protected void Page_Load(object sender, EventArgs e)
    {
        
    }
    protected void btnOK_Click(object sender, ImageClickEventArgs e)
    {
        try
        {
            if (string.IsNullOrEmpty(AdminName.Text))
            {
                MessageBox.Show("错误提示：请输入用户名称！");             
            }
            else
            {
                if (string.IsNullOrEmpty(AdminPassword.Text))
                {
                    MessageBox.Show("错误提示：请输入管理密码！");
                }
                else
                {
                    // The procedure takes no parameters, and only the first row returned is
                    // compared.
                    SqlDataReader dr = SqlServer.ExecuteReader(CommandType.StoredProcedure, "Admin_Login");

                    if (dr.Read())
                    {
                        if (AdminName.Text != dr["AdminName"].ToString())
                        {
                            MessageBox.Show("错误提示：用户名称错误！");
                            this.Page.SetFocus(AdminName);
                        }
                        else
                        {
                            // The typed password is hashed with MD5 and compared as a plain
                            // string, so the stored value must be in the same hex form the
                            // settings page writes.
                            if ((FormsAuthentication.HashPasswordForStoringInConfigFile(AdminPassword.Text, "md5") != dr["AdminPassword"].ToString()))
                            {
                                MessageBox.Show("错误提示：管理密码错误！");
                                this.Page.SetFocus(AdminPassword);
                            }
                            else
                            {
                                // Admin_Exit clears this same key and abandons the session on
                                // logout.
                                Session["AdminLogin"] = "OK";
                                Response.Redirect("Admin_Main.aspx");
                            }
                        }
                    }
                    // When no row comes back, the reader is simply disposed and no message is
                    // shown.
                    dr.Dispose();
                 }
            }
        }         
        catch 
        {
            MessageBox.Show("错误信息：程序出现异常！");
        }    
    }
}
