/*
 * Lists the active videos of one subject, given by the ID query value, with paging and a choice of
 * sort field. Page_Load counts the matching rows for the pager and binds the first page; BindData
 * runs again when the pager or the sort list changes. ItemDataBound then picks a thumbnail for
 * each row and shows a badge for commended videos.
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
using System.IO;
public partial class User_Subject : System.Web.UI.Page
{
    VOD MyVOD = new VOD();
    //导入视频列表    
    protected void Page_Load(object sender, EventArgs e)
    {
        // A first load, or a postback from a user who is no longer logged in, enters this block; a
        // postback from a logged-in user skips it, keeping the pager's state.
        if (!IsPostBack || !MyVOD.CheckUserLogin())
        {
            bool blnLogin = MyVOD.CheckUserLogin();
            if (blnLogin == false)
            {
                Response.Redirect("../Login.aspx");
                return;
            }
            // The page size comes as a string from MyVOD and must parse as an integer, or
            // int.Parse throws before anything is bound.
            Pager.PageSize = int.Parse(MyVOD.PageSize);
            // int.Parse makes the ID numeric before it joins the filter; for ID=7 the text becomes
            // "active=1 and SubjectID=7". A missing ID throws on ToString, and a non-numeric one
            // throws FormatException.
            Pager.RecordCount = (int)SqlServer.ExecuteScalar(CommandType.StoredProcedure, "Paging", new SqlParameter("@TableName", "View_Video"), new SqlParameter("@doCount", 1), new SqlParameter("@strWhere", "active=1 and SubjectID=" + int.Parse(Request.QueryString["ID"].ToString())));
            BindData();
            // The Name value must be present; only a non-empty one sets the title, and it is
            // HTML-encoded before it goes into the markup.
            if (!string.IsNullOrEmpty(Request.QueryString["Name"].ToString()))
            {
                lblTitle.Text = "所有<font color='red'>" + Server.HtmlEncode(Request.QueryString["Name"].ToString()) + "</font>视频资源列表（视频总数：<font color='red'>" + Pager.RecordCount + "</font>）";
            }
        }
    }

    private void BindData()
    {
        // The sort field is whatever DownListSort currently holds, and the same subject filter as
        // the count is rebuilt, so the pages agree with the pager's total.
        DLMyVideo.DataSource = SqlServer.ExecuteReader(CommandType.StoredProcedure, "Paging", new SqlParameter("@TableName", "View_Video"), new SqlParameter("@FieldName", DownListSort.SelectedValue), new SqlParameter("@PageSize", Pager.PageSize), new SqlParameter("@PageIndex", Pager.CurrentPageIndex), new SqlParameter("@doCount", SqlDbType.BigInt), new SqlParameter("@strWhere", "active=1 and SubjectID=" + int.Parse(Request.QueryString["ID"].ToString())), new SqlParameter("@OrderType", 1));
        DLMyVideo.DataBind();
    }

    protected void Pager_PageChanged(object sender, EventArgs e)
    {
        BindData();
    }

    //绑定图片
    protected void DLMyVideo_ItemDataBound(object sender, DataListItemEventArgs e)
    {
        // The source is a data reader, so each item arrives as an IDataRecord rather than a
        // DataRowView.
        IDataRecord Row = (IDataRecord)e.Item.DataItem;

        // For a VideoFile value of "abc" the URL is "../Files/abc.jpg", and the disk path is this
        // page's folder followed by that same relative part.
        string strVideoFile = "../Files/" + Row["VideoFile"].ToString() + ".jpg";
        string strVideoFilePath = Server.MapPath("./") + strVideoFile;
        // Without a thumbnail on disk the item falls back to the generic image.
        if (System.IO.File.Exists(strVideoFilePath))
        {
            ((Image)e.Item.FindControl("ImgVideo")).ImageUrl = strVideoFile;
        }
        else
        {
            ((Image)e.Item.FindControl("ImgVideo")).ImageUrl = "Images/flashvideo.jpg";
        }

        //绑定推荐图片
        if (Row["Commend"].ToString()=="1")
        {
            ((Image)e.Item.FindControl("ImgBest")).Visible = true;
            ((Image)e.Item.FindControl("ImgBest")).ImageUrl = "Images/best.gif";
        }
        else
        {
            ((Image)e.Item.FindControl("ImgBest")).Visible = false;
        }
    }
    //过滤视频列表
    protected void DownListSort_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Changing the sort rebinds at the pager's current index; the pager is not reset to the
        // first page.
        BindData();
    }
}
