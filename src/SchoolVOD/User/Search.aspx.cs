/*
 * Searches active videos whose name or tag contains the typed keyword and shows the matches one
 * page at a time. btnOK_Click counts the matches through the Paging procedure and, when there are
 * any, sizes the Pager and shows the list. BindData then fetches the current page with the same
 * filter, and paging or sort changes call it again. BindData rebuilds the keyword from txtSearch
 * on every call, so it uses whatever the search box holds at that moment.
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

public partial class User_Search : System.Web.UI.Page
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
                // The result list stays hidden until a search finds at least one video.
                ListPanel.Visible = false;
            }
        }
    }
    protected void btnOK_Click(object sender, ImageClickEventArgs e)
    {
        if (string.IsNullOrEmpty(txtSearch.Text))
        {
            MessageBox.Show("错误提示：请输入搜索关键词！");
            return;
        }
        // Single quotes are doubled because the keyword is placed inside quoted LIKE literals in
        // the filter text; for example, it's becomes it''s.
        string keyword = txtSearch.Text.Replace("'", "''");
        int total = (int)SqlServer.ExecuteScalar(CommandType.StoredProcedure, "Paging",
             new SqlParameter("@TableName", "View_Video"),
             new SqlParameter("@doCount", 1),
             new SqlParameter("@strWhere", "active=1 and (VideoName like '%" + keyword +
              "%' or VideoTag like '%" + keyword + "%')")
             );
        if (total > 0)
        {
            ListPanel.Visible = true;
            // The typed text is HTML-encoded before it is put into the label's markup.
            lblTitle.Text = "<font color='red'>" + Server.HtmlEncode(txtSearch.Text) + "</font>（视频总数：<font color='red'>" + total + "</font>）";
            Pager.PageSize = int.Parse(MyVOD.PageSize);
            Pager.RecordCount = total;
            BindData();
        }
        else
        {
            // With no match, only a message is shown and ListPanel keeps whatever visibility it
            // already had.
            MessageBox.Show("搜索反馈：没有找到相关内容的视频！");
        }
    }
    private void BindData()
    {
        string keyword = txtSearch.Text.Replace("'", "''");
        DLMyVideo.DataSource = SqlServer.ExecuteReader(CommandType.StoredProcedure, "Paging",
                 new SqlParameter("@TableName", "View_Video"),
                 new SqlParameter("@FieldName", DownListSort.SelectedValue),
                 new SqlParameter("@PageSize", Pager.PageSize),
                 new SqlParameter("@PageIndex", Pager.CurrentPageIndex),
                 new SqlParameter("@doCount", SqlDbType.BigInt),
                 new SqlParameter("@strWhere", "active=1" +
                 "  and (VideoName like '%" + keyword +
                 "%' or VideoTag like '%" + keyword + "%')"),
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
        // The video's .jpg under Files is shown when it exists on disk and a default image
        // otherwise; a Commend value of "1" shows the badge and any other value hides it.
        DbDataRecord rowView = (DbDataRecord)e.Item.DataItem;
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
    protected void DownListSort_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindData();
    }
}
