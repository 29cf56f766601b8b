/*
 * Edits one video's name, tag, category, subject, active flag and recommendation. After the admin
 * login check, Page_Load loads the video given by the ID query value through Admin_Video with the
 * Edit action. btnOK_Click requires a name and a tag, saves through the Update action, then swaps
 * the OK button for the return button. btnReturn_Click goes back to the list page named in the
 * query string.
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
public partial class Admin_Admin_Video_Edit : System.Web.UI.Page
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
                // The return button stays hidden until a save succeeds.
                btnReturn.Visible = false;
                // A missing ID makes ToString throw here, outside any try.
                SqlDataReader dr = SqlServer.ExecuteReader(CommandType.StoredProcedure, "Admin_Video", new SqlParameter[] { new SqlParameter("@VideoID", Request.QueryString["ID"].ToString()), new SqlParameter("@Action", "Edit") });
                while (dr.Read())
                {
                    VideoName.Text = dr["VideoName"].ToString();
                    VideoTag.Text = dr["VideoTag"].ToString();
                    DDLClass.SelectedValue = dr["ClassID"].ToString();
                    DDLSubject.SelectedValue = dr["SubjectID"].ToString();
                    Active.SelectedValue = dr["Active"].ToString();
                    Commend.SelectedValue = dr["Commend"].ToString();
                }
                dr.Dispose();
            }
        }
    }
    protected void btnOK_Click(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(VideoName.Text))
        {
            MessageBox.Show("错误提示：视频名称不能为空！");
        }
        else
        {
            if (string.IsNullOrEmpty(VideoTag.Text))
            {
                MessageBox.Show("错误提示：视频标签不能为空！");
            }
            else
            {
                try
                {                   
                        SqlServer.ExecuteNonQuery(CommandType.StoredProcedure, "Admin_Video", new SqlParameter[] { new SqlParameter("@VideoID", Request.QueryString["ID"].ToString()), new SqlParameter("@Action", "Update"), new SqlParameter("@VideoName", VideoName.Text), new SqlParameter("@VideoTag", VideoTag.Text), 
                        new SqlParameter("@SubjectID", DDLSubject.SelectedValue), new SqlParameter("@ClassID", DDLClass.SelectedValue), new SqlParameter("@Active", Active.SelectedValue), new SqlParameter("@Commend", Commend.SelectedValue) });
                        MessageBox.Show("恭喜：视频信息成功编辑！");
                        // After a save the OK button is hidden, so the user leaves through
                        // btnReturn rather than saving again.
                        btnOK.Visible = false;
                        btnReturn.Visible = true;
                }
                catch
                {
                    MessageBox.Show("错误提示：程序出现异常！");
                }
            }
        }
    }
    protected void btnReturn_Click(object sender, EventArgs e)
    {
        // Example: ID=12 and Page=3 redirect to Admin_Video.aspx?Page=3#12. Both query values must
        // be present or ToString throws.
        Response.Redirect("Admin_Video.aspx?Page=" + Request.QueryString["Page"].ToString()+"#"+Request.QueryString["ID"].ToString());
    }
}
