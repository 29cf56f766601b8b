/*
 * Handles the login form. Once both fields are filled in, it loads the user row by name through
 * User_Login, compares the MD5 hash of the typed password with the stored one and requires the
 * account to be active. On success it stores the user ID in the session, which VOD.CheckUserLogin
 * reads. It then records the login through the same procedure and moves to the user area. Each
 * failure shows an alert instead.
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


public partial class Login : System.Web.UI.Page
{
    VOD MyVOD = new VOD();
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    protected void btnOK_Click(object sender, ImageClickEventArgs e)
    {
        try
        {
            if (string.IsNullOrEmpty(UserName.Text))
            {
                MessageBox.Show("错误提示：请输入用户名称！");
            }
            else
            {
                if (string.IsNullOrEmpty(Password.Text))
                {
                    MessageBox.Show("错误提示：请输入用户密码！");
                }
                else
                {
                    SqlDataReader dr = SqlServer.ExecuteReader(CommandType.StoredProcedure, "User_Login", new SqlParameter("@UserName", UserName.Text), new SqlParameter("@Action", "Select"));

                    if (!dr.Read())
                    {
                        MessageBox.Show("错误提示：用户名称错误！");
                        this.Page.SetFocus(UserName);
                    }
                    else
                    {
                        // The hash comes back as uppercase hex and this comparison is
                        // case-sensitive, so the stored Password column must hold that same form.
                        if (FormsAuthentication.HashPasswordForStoringInConfigFile(Password.Text, "md5") != dr["Password"].ToString())
                        {
                            MessageBox.Show("错误提示：用户密码错误！");
                            this.Page.SetFocus(Password);
                        }
                        else
                        {
                            if (dr["Active"].ToString() != "1")
                            {
                                MessageBox.Show("错误提示：该用户尚未激活！");
                            }
                            else
                            {
                                // Stored before the redirect so that the next page already finds
                                // the user logged in.
                                Session["UserID"] = dr["UserID"].ToString();
                                SqlServer.ExecuteNonQuery(CommandType.StoredProcedure, "User_Login", new SqlParameter("@UserID", dr["UserID"].ToString()), new SqlParameter("@Action", "Login"));
                                dr.Dispose();
                                Response.Redirect("User/Main.aspx");
                            }
                        }
                    }
                    dr.Dispose();
                }
            }
        }
        catch
        {
            // Any exception, a database failure included, ends in this one generic alert.
            MessageBox.Show("错误信息：程序出现异常！");
        }
    }
}
