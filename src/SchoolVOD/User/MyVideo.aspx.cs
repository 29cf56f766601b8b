/*
 * Shows the logged-in user's own active videos one page at a time and lets them sort, edit or
 * delete them. Page_Load calls the Paging procedure with @doCount 1 to get the total that sizes
 * the Pager, then BindData fetches the current page using the same table and filter text. Page and
 * sort changes rebind through BindData, and DLMyVideo_ItemDataBound picks each item's thumbnail
 * and badge. Deleting removes the video's .flv and .jpg files from disk before the database row.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.IO;

public partial class User_MyVideo : System.Web.UI.Page
{
    VOD MyVOD = new VOD();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack || !MyVOD.CheckUserLogin())
        {
            if (!MyVOD.CheckUserLogin())
            {
                Response.Redirect("../Login.aspx");
            }
            else
            {
                // MyVOD.PageSize is a string and is parsed here, so a non-numeric value throws.
                Pager.PageSize = int.Parse(MyVOD.PageSize);
                Pager.RecordCount = (int)SqlServer.ExecuteScalar(CommandType.StoredProcedure, "Paging",
                     new SqlParameter("@TableName", "View_Video"),
                     new SqlParameter("@doCount", 1),
                     new SqlParameter("@strWhere", "UserID=" + Session["UserID"].ToString() + " and active=1")
                     );
                BindData();
                // The heading shows the total returned by the count call above.
                lblTitle.Text = "我上传的视频资源（视频总数：<font color='red'>" + Pager.RecordCount + "</font>）";
            }
        }
    }
    private void BindData()
    {
        DLMyVideo.DataSource = SqlServer.ExecuteReader(CommandType.StoredProcedure, "Paging",
                 new SqlParameter("@TableName", "View_Video"),
                 new SqlParameter("@FieldName", DownListSort.SelectedValue),
                 new SqlParameter("@PageSize", Pager.PageSize),
                 new SqlParameter("@PageIndex", Pager.CurrentPageIndex),
                 new SqlParameter("@doCount", SqlDbType.BigInt),
                 new SqlParameter("@strWhere", "UserID=" + Session["UserID"].ToString() + " and active=1"),
                 new SqlParameter("@OrderType", 1)
                  );
        DLMyVideo.DataBind();
    }
    protected void Pager_PageChanged(object sender, EventArgs e)
    {
        BindData();
    }
    protected void DLMyVideo_ItemDataBound(object sender, DataListItemEventArgs e)
    {
        // The list is bound from a SqlDataReader, so each DataItem is a DbDataRecord holding that
        // row's columns.
        DbDataRecord rowView = (DbDataRecord)e.Item.DataItem;
        // The thumbnail sits beside the video under Files with a .jpg extension; for example,
        // VideoFile "a/b" gives ../Files/a/b.jpg, and a default image is used when that file is
        // not on disk.
        string strImgFile = "../Files/" + rowView["VideoFile"].ToString() + ".jpg";
        string strServerPath = Server.MapPath("./") + strImgFile;
        if (System.IO.File.Exists(strServerPath))
        {
            ((Image)e.Item.FindControl("ImgVideo")).ImageUrl = strImgFile;
        }
        else
        {
            ((Image)e.Item.FindControl("ImgVideo")).ImageUrl = "Images/flashvideo.jpg";
        }
        // Only a Commend value of "1" shows the badge; any other value hides it.
        if (rowView["Commend"].ToString() == "1")
        {
            ((Image)e.Item.FindControl("ImgBest")).Visible = true;
            ((Image)e.Item.FindControl("ImgBest")).ImageUrl = "Images/best.gif";
        }
        else
        {
            ((Image)e.Item.FindControl("ImgBest")).Visible = false;
        }
    }
    protected void DLMyVideo_EditCommand(object source, DataListCommandEventArgs e)
    {
        // DataKeys holds the clicked item's video ID, which is passed to the edit page in the
        // query string.
        Response.Redirect("VideoEdit.aspx?ID=" + DLMyVideo.DataKeys[e.Item.ItemIndex].ToString());
    }
    protected void DLMyVideo_DeleteCommand(object source, DataListCommandEventArgs e)
    {
        String filePathVideo = "";
        String filePathIMG = "";
        SqlDataReader reader = SqlServer.ExecuteReader(CommandType.StoredProcedure, "User_MyVideo_Delete",
            new SqlParameter("@VideoID", DLMyVideo.DataKeys[e.Item.ItemIndex].ToString()),
            new SqlParameter("@Action", "List"));
        // When several rows come back, only the last row's paths are kept; when none do, the paths
        // stay empty and both File.Exists checks skip deletion.
        while (reader.Read())
        {
            filePathVideo = Server.MapPath("./") + "../Files/" + reader["VideoFile"].ToString() + ".flv";
            filePathIMG = Server.MapPath("./") + "../Files/" + reader["VideoFile"].ToString() + ".jpg";
        }
        reader.Dispose();
        if (File.Exists(filePathVideo))
        {
        File.Delete(filePathVideo);
        }
        if (File.Exists(filePathIMG))
        {
        File.Delete(filePathIMG);
        }
        
        // The record is removed only after its files, and the procedure also receives the session
        // user ID.
        SqlServer.ExecuteNonQuery(CommandType.StoredProcedure, "User_MyVideo_Delete",
        new SqlParameter("@VideoID", DLMyVideo.DataKeys[e.Item.ItemIndex].ToString()),
        new SqlParameter("@Action", "Delete"),
        new SqlParameter("@UserID", Session["UserID"].ToString()));

        DLMyVideo.EditItemIndex = -1;
        BindData();
    }
    protected void DownListSort_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindData();
    }
}
