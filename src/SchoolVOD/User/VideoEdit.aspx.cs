/*
 * Edits a video's name, tag, class and subject. On first load, after the login check, it fills the
 * class and subject lists and then loads the video named by the ID query value through
 * User_VideoEdit with Action "List". The OK button checks the two text fields and saves with
 * Action "Update", passing the session's UserID.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class User_VideoEdit : System.Web.UI.Page
{
    VOD MyVOD = new VOD();
    protected void Page_Load(object sender, EventArgs e)
    {

        // On a logged-in postback the fields are not reloaded, so the user's edits survive until
        // btnOK_Click reads them.
        if (!IsPostBack || !MyVOD.CheckUserLogin())
        {
            bool blnLogin = MyVOD.CheckUserLogin();
            if (blnLogin == false)
            {
                Response.Redirect("../Login.aspx");
                return;
            }
            //绑定视频类别和视频分类    
            ClassID.DataBind();
            SubjectID.DataBind();

            //读取视频信息
            SqlDataReader dr = SqlServer.ExecuteReader(CommandType.StoredProcedure, "User_VideoEdit", new SqlParameter("@VideoID", Request.QueryString["ID"].ToString()), new SqlParameter("@Action", "List"));
            // Only the first row is read; if none comes back the fields stay empty.
            if (dr.Read())
            {
                VideoName.Text = dr["VideoName"].ToString();
                VideoTag.Text = dr["VideoTag"].ToString();
                ClassID.SelectedValue = dr["ClassID"].ToString();
                SubjectID.SelectedValue = dr["SubjectID"].ToString();

            }
            dr.Dispose();
        }
    }

    protected void btnOK_Click(object sender, EventArgs e)
    {
        // Both text fields must be non-empty; the first empty one shows a message and stops the
        // save.
        if (string.IsNullOrEmpty(VideoName.Text))
        {
            MessageBox.Show("错误提示：视频名称不能为空！");
            return;
        }
        if (string.IsNullOrEmpty(VideoTag.Text))
        {
            MessageBox.Show("错误提示：视频标签不能为空！");
            return;
        }

        try
        {
            // A missing UserID in the session makes ToString throw, which the catch below turns
            // into the generic error message.
            SqlServer.ExecuteNonQuery(CommandType.StoredProcedure, "User_VideoEdit", new SqlParameter("@VideoID", Request.QueryString["ID"].ToString()), new SqlParameter("@Action", "Update"), new SqlParameter("@UserID", Session["UserID"].ToString()), new SqlParameter("@VideoName", VideoName.Text), new SqlParameter("@VideoTag", VideoTag.Text), new SqlParameter("@ClassID", ClassID.SelectedValue), new SqlParameter("@SubjectID", SubjectID.SelectedValue));
            //跳转页面
            Response.Write("<script>alert('恭喜：编辑视频成功！');window.location.href='MyVideo.aspx'</script>");
        }
        catch
        {
            MessageBox.Show("抱歉：程序出现异常！");
        }

    }
}
