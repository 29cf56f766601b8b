/*
 * Shows the videos returned by User_Welcome with Action "VidoeCommend", rebinding on every load
 * with no login check. Each item's thumbnail is the video's file name with ".jpg" under ../Files
 * when that file exists on disk, and a default image otherwise.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
public partial class User_VideoCommend : System.Web.UI.UserControl
{
    VOD MyVOD = new VOD();
    //绑定推荐视频列表
    protected void Page_Load(object sender, EventArgs e)
    {
        DLVideo.DataSource = SqlServer.ExecuteReader(CommandType.StoredProcedure, "User_Welcome", new SqlParameter("@Action", "VidoeCommend"));
        DLVideo.DataBind();
    }

    //绑定图片到视频面板
    protected void DLVideo_ItemDataBound(object sender, DataListItemEventArgs e)
    {
        // The list is bound straight from a data reader, so each item arrives as an IDataRecord.
        IDataRecord Row = (IDataRecord)e.Item.DataItem;
        //绑定视频缩略图
        string strVideoFile = "../Files/" + Row["VideoFile"].ToString() + ".jpg";
        // MapPath resolves against the folder of the page hosting this control, and the relative
        // "../Files/" part is appended to it; the URL set below resolves the same way relative to
        // that page.
        string strVideoFilePath = Server.MapPath("./") + strVideoFile;
        if (System.IO.File.Exists(strVideoFilePath))
        {
            ((Image)e.Item.FindControl("ImgVideo")).ImageUrl = strVideoFile;
        }
        else
        {
            //绑定默认图片
            ((Image)e.Item.FindControl("ImgVideo")).ImageUrl = "Images/flashvideo.jpg";
        }
    }
}
