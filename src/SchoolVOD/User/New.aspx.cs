/*
 * Lists all active videos, a page at a time, in a DataList driven by a pager. Page_Load checks the
 * login, sets the page size from VOD and the total from a Paging count with the filter active=1,
 * binds the first page and writes the total into the title. Page and sort changes call BindData
 * with the same filter. Row binding picks a thumbnail or a fallback image and shows a badge for
 * recommended videos.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class User_New : System.Web.UI.Page
{
    private VOD MyVOD = new VOD();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Only first loads, or postbacks that fail the login check, reach this block; the latter
        // are redirected.
        if (!IsPostBack || !MyVOD.CheckUserLogin())
        {
            if (!MyVOD.CheckUserLogin())
                Response.Redirect("../Login.aspx");
            else
            {
                this.Pager.PageSize = int.Parse(MyVOD.PageSize);
                // The count uses "active=1", the same filter BindData passes, so the pager's page
                // range covers exactly the rows listed.
                this.Pager.RecordCount = (int)SqlServer.ExecuteScalar(CommandType.StoredProcedure, "Paging", new SqlParameter("@TableName", "View_Video"), new SqlParameter("@doCount", 1), new SqlParameter("@strWhere", "active=1"));
                BindData();
                this.lblTitle.Text = "全部视频资源列表（视频总数：<font color='red'>" + this.Pager.RecordCount + "</font>）";
            }
        }
    }

    private void BindData()
    {
        // Passes the selected sort field and the current page index to Paging; @doCount has a type
        // but no value here.
        this.DLMyVideo.DataSource = SqlServer.ExecuteReader(CommandType.StoredProcedure, "Paging", new SqlParameter("@TableName", "View_Video"), new SqlParameter("@FieldName", this.DownListSort.SelectedValue), new SqlParameter("@PageSize", this.Pager.PageSize), new SqlParameter("@PageIndex", this.Pager.CurrentPageIndex), new SqlParameter("@doCount", SqlDbType.BigInt), new SqlParameter("@strWhere", "active=1"), new SqlParameter("@OrderType", 1));
        this.DLMyVideo.DataBind();
    }

    protected void Pager_PageChanged(object sender, EventArgs e)
    {
        BindData();
    }

    protected void DLMyVideo_ItemDataBound(object sender, DataListItemEventArgs e)
    {
        // The thumbnail path ../Files/<VideoFile>.jpg is used only when the file exists relative
        // to this page's folder.
        System.Data.Common.DbDataRecord ddr = (System.Data.Common.DbDataRecord)e.Item.DataItem;

        string url = "../Files/" + ddr["VideoFile"].ToString() + ".jpg";
        string vurl = Server.MapPath("./") + url;
        if (File.Exists(vurl))
            ((Image)e.Item.FindControl("ImgVideo")).ImageUrl = url;
        else
            ((Image)e.Item.FindControl("ImgVideo")).ImageUrl = "Images/flashvideo.jpg";

        // Shows best.gif only when Commend's text is "1"; any other value hides the badge image.
        if (ddr["Commend"].ToString() == "1")
        {
            ((Image)e.Item.FindControl("ImgBest")).Visible = true;
            ((Image)e.Item.FindControl("ImgBest")).ImageUrl = "Images/best.gif";
        }
        else
            ((Image)e.Item.FindControl("ImgBest")).Visible = false;
    }
    protected void DownListSort_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindData();
    }
}
