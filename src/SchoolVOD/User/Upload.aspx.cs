/*
 * Lets a logged-in user add an FLV video in two steps. btnUpload_Click checks the extension, saves
 * the file under Files/year/month with a time-based name, starts ffmpeg to grab a thumbnail, and
 * fills VideoFile and FileSize; only after that is btnOK enabled. btnOK_Click checks name, tag and
 * file, inserts the record through User_Video_Add with the active flag from myVOD.VideoActive, and
 * resets the form for the next upload. Page_Load disables all upload controls once the video table
 * holds more than 300 rows.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.IO;

public partial class User_Upload : System.Web.UI.Page
{
    VOD myVOD = new VOD();

    protected void Page_Load(object sender, EventArgs e)
    {
        // A postback from a user whose login has lapsed also enters this block and is redirected.
        if (!IsPostBack || !myVOD.CheckUserLogin())
        {
            if (!myVOD.CheckUserLogin())
            {
                Response.Redirect("../Login.aspx");
            }
            else
            {
                int total = (int)SqlServer.ExecuteScalar(CommandType.Text, "select count(*) from video");
                if (total > 300)
                {
                    MessageBox.Show("免费版支持的数据项已满，请联系sales@vendor.example购买商业版本。谢谢您的试用！");
                    btnUpload.Enabled = false;
                    InputFiletoUpload.Enabled = false;
                    btnOK.Enabled = false;
                }
                else
                {
                    lblUpdateStatus.Text = "";
                    btnUpload.Enabled = true;
                    // The save button stays disabled until a file has been uploaded.
                    btnOK.Enabled = false;
                }
            }
        }
    }
    protected void btnOK_Click(object sender, EventArgs e)
    {
        try
        {
            if (string.IsNullOrEmpty(VideoName.Text))
            {
                MessageBox.Show("错误提示：视频名称不能为空！");
                return;
            }
            if (string.IsNullOrEmpty(VideoTag.Text))
            {
                MessageBox.Show("错误提示：请输入视频标签，便于信息聚集和检索！");
                return;
            }
            // VideoFile is filled only by btnUpload_Click, so an empty value means no file has
            // been uploaded yet.
            if (string.IsNullOrEmpty(VideoFile.Text))
            {
                MessageBox.Show("错误提示：请上传视频文件！");
                return;
            }


            SqlServer.ExecuteNonQuery(CommandType.StoredProcedure, "User_Video_Add",
                new SqlParameter("@SubjectID", SubjectID.SelectedValue),
                new SqlParameter("@ClassID", ClassID.SelectedValue),
                new SqlParameter("@UserID", Session["UserID"].ToString()),
                new SqlParameter("@VideoName", VideoName.Text),
                new SqlParameter("@VideoFile", VideoFile.Text),
                new SqlParameter("@VideoTag", VideoTag.Text), 
                new SqlParameter("@FileSize", FileSize.Text),
                new SqlParameter("@Active", myVOD.VideoActive));

            // A VideoActive of "1" gets a message that the video is live, "0" gets a message that
            // it awaits administrator approval, and any other value gets no message.
            if (myVOD.VideoActive == "1")
            {
                MessageBox.Show("恭喜：视频成功上传！");
            }else  
            {
                if (myVOD.VideoActive == "0")
            {
                MessageBox.Show("恭喜：视频成功上传！但还需经管理员审核通过！");
            }
            }
            VideoName.Text = "";
            VideoFile.Text = "";
            VideoTag.Text = "";
            FileSize.Text = "";
            lblUpdateStatus.Text = "";

            // Clearing the dropdowns and enabling the file input and upload button again starts
            // the two-step flow over.
            ClassID.SelectedIndex = -1;
            SubjectID.SelectedIndex = -1;
            InputFiletoUpload.Enabled = true;
            btnUpload.Enabled = true;
            btnOK.Enabled = false;
        }
        catch
        {
            MessageBox.Show("错误信息：上传视频失败！");
        }
    }
    protected void btnUpload_Click(object sender, EventArgs e)
    {
        if (!string.IsNullOrEmpty(InputFiletoUpload.FileName))
        {
            // Check extension
            string Ext = System.IO.Path.GetExtension(InputFiletoUpload.FileName).ToLower();
            // Only the extension is checked, in lower case, so .FLV is accepted as well.
            if (Ext != ".flv")
            {
                MessageBox.Show("错误提示：视频文件格式不正确！系统只支持Flash Video（FLV）格式。");
                return;
            }
            try
            {
                // Upload directory
                string SavePath = DateTime.Now.Year + "/" + DateTime.Now.Month;
                string SavePhysicalPath = Server.MapPath("./") + @"../Files/" + SavePath;
                // Create the directory if it does not exist
                try
                {
                    if (!System.IO.Directory.Exists(SavePhysicalPath))
                    {
                        System.IO.Directory.CreateDirectory(SavePhysicalPath);
                    }
                }
                catch
                {
                    // A failure to create the folder only shows a message; the code carries on,
                    // and a failing move below then reaches the outer catch.
                    MessageBox.Show("对不起，请确保程序对Files目录有写的权限！");
                }

                // File name
                string FileName = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString()
                                    + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString() +
                                    DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString();
                Random random = new Random();
                FileName += random.Next(1000);
         
                string ServerFilePath = SavePath + "/" + FileName;
                string FullFileName = FileName + ".flv";
                VideoFile.Text = ServerFilePath;
                // File size
                FileSize.Text = (InputFiletoUpload.ContentLength / 1024) + " KB";
                try
                {
                    // With the Overwrite option, any file already at that path is replaced.
                    InputFiletoUpload.MoveTo(Path.Combine(SavePhysicalPath, FullFileName), Brettle.Web.NeatUpload.MoveToOptions.Overwrite); // move saved file to the attachments location
                }
                finally
                {
                    CatchImg(ServerFilePath);
                    InputFiletoUpload.Enabled = false;
                    btnUpload.Enabled = false;
                    btnOK.Enabled = true;
                    lblUpdateStatus.Text = "（视频文件成功上传！）";
                }
            }
            catch
            {
                InputFiletoUpload.Enabled = true;
                btnUpload.Enabled = true;
                btnOK.Enabled = false;
                VideoFile.Text = "";
                lblUpdateStatus.Text = "";
                MessageBox.Show("错误信息：上传视频文件失败！");
            }
        }
        else
        {
            MessageBox.Show("错误提示：请选择要上传的视频文件！");
        }
    }
    
    // Capture a thumbnail image from the video
    public void CatchImg(string vFileName)
    {
        string path, outefile, size;
        // Paths are built from the application root, so vFileName must be the year/month/name path
        // relative to Files, without an extension.
        path = Server.MapPath(Request.ApplicationPath) + "/Files/" + vFileName + ".flv";
        outefile = Server.MapPath(Request.ApplicationPath) + "/Files/" + vFileName + ".jpg";
        size = "240x180";
        System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
        startInfo.FileName = Server.MapPath(Request.ApplicationPath) + "/ffmpeg.exe";
        // ffmpeg reads the .flv, seeks 15 seconds in with -ss, writes one 240x180 frame as an
        // image with -f image2, and overwrites any existing .jpg because of -y.
        startInfo.Arguments = " -i " + path + " -t 0.001 -s " + size + " -ss 15 -y -f image2 " + outefile;
        startInfo.UseShellExecute = true;
        startInfo.CreateNoWindow = false;
        startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
        // The process is started and not waited on, so the .jpg may not exist yet when the handler
        // returns, and pages that check for it fall back to their default image until it does.
        System.Diagnostics.Process.Start(startInfo);
    }
}
