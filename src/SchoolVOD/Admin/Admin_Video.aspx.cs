/*
 * Paged admin list of videos from View_Video. Page_Load sets the pager's size and record count,
 * picks the starting page from the Page query value and calls BindData. BindData fetches one
 * sorted page from the Paging procedure into DLMyVideo, and sorting, paging and deletes all rebind
 * through it. Delete removes the .flv and .jpg files before the database row. Edit passes the
 * video ID and current page to Admin_Video_Edit.aspx.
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
using System.IO;
public partial class Admin_Admin_Video : System.Web.UI.Page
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
                // This parse and the count query below run outside the try, so a non-numeric page
                // size or a failed query is not caught by this method.
                Pager.PageSize = int.Parse(MyVOD.PageSize);
             
                // The scalar is cast straight to int, so it must come back as an Int32 and not as
                // null.
                Pager.RecordCount = (int)SqlServer.ExecuteScalar(CommandType.StoredProcedure, "Paging", new SqlParameter[] { new SqlParameter("@TableName", "View_Video"), new SqlParameter("@doCount", 1) });
              
                try
                {
                    // A missing Page value makes ToString throw, and a non-numeric one makes
                    // int.Parse throw; the catch turns both into a bind of the default page.
                    // Example: ?Page=3 binds page 3.
                    if (!String.IsNullOrEmpty(Request.QueryString["Page"].ToString()))
                    {
                        Pager.CurrentPageIndex = int.Parse(Request.QueryString["Page"].ToString());
                        BindData();
                    }
                    else            
                        BindData();
                    
                }
                catch
                {
                    BindData();
                }
               
            }
        }
    }
    
    private void BindData()
    {
        // The sort field comes from DownListSort and the page from Pager. @doCount carries only a
        // type and no value, and @OrderType is fixed at 1.
        DLMyVideo.DataSource = SqlServer.ExecuteReader(CommandType.StoredProcedure, "Paging", new SqlParameter[] { new SqlParameter("@TableName", "View_Video"), new SqlParameter("@FieldName", DownListSort.SelectedValue), new SqlParameter("@PageSize", Pager.PageSize), new SqlParameter("@PageIndex", Pager.CurrentPageIndex), new SqlParameter("@doCount", SqlDbType.BigInt), new SqlParameter("@OrderType", 1) });
      
        DLMyVideo.DataBind();
    }
    protected void DownListSort_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindData();
    }
    protected void DLMyVideo_DeleteCommand(object source, DataListCommandEventArgs e)
    {
        
        string filePathVideo = "";
        string filePathIMG = "";
        string UserID = "";
        // DataKeys gives the clicked row's video ID. The Select action reads the stored file base
        // name and owner ID before anything is removed.
        SqlDataReader dr = SqlServer.ExecuteReader(CommandType.StoredProcedure, "Admin_Video", new SqlParameter[] { new SqlParameter("@VideoID", DLMyVideo.DataKeys[e.Item.ItemIndex].ToString()), new SqlParameter("@Action","Select") });
        while (dr.Read())
        {
             // Example: a VideoFile of abc gives ../Files/abc.flv and ../Files/abc.jpg. If no row
             // comes back, both paths stay empty, File.Exists is false and no file is deleted.
             filePathVideo = Server.MapPath("./") + "../Files/" + dr["VideoFile"].ToString() + ".flv";
             filePathIMG = Server.MapPath("./") + "../Files/" + dr["VideoFile"].ToString() + ".jpg";
             UserID = dr["UserID"].ToString();
        }

        dr.Dispose();
        if (File.Exists(filePathVideo))
        {
            File.Delete(filePathVideo);
        }
        if (File.Exists(filePathIMG))
        {
            File.Delete(filePathIMG);
        }
        // The row is deleted only after the files, and the user ID read above is passed along with
        // it.
        SqlServer.ExecuteNonQuery(CommandType.StoredProcedure, "Admin_Video", new SqlParameter[] { new SqlParameter("@VideoID", DLMyVideo.DataKeys[e.Item.ItemIndex].ToString()), new SqlParameter("@Action", "Delete"),new SqlParameter("@UserID", UserID) });

        
        // Resetting EditItemIndex and rebinding refreshes the list so the removed video
        // disappears.
        DLMyVideo.EditItemIndex = -1;
        BindData();
    }
    protected void DLMyVideo_EditCommand(object source, DataListCommandEventArgs e)
    {
       // Passing the current page lets the edit page's return button come back to the same page of
       // the list.
       Response.Redirect("Admin_Video_Edit.aspx?ID=" + DLMyVideo.DataKeys[e.Item.ItemIndex].ToString() + "&Page=" + Pager.CurrentPageIndex);
    }
    protected void DLMyVideo_ItemDataBound(object sender, DataListItemEventArgs e)
    {
        // The list is bound to a SqlDataReader, so each DataItem is a DbDataRecord, not a
        // DataRowView.
        System.Data.Common.DbDataRecord drv = (System.Data.Common.DbDataRecord)e.Item.DataItem;
         string strImagePath = "../Files/" + drv["VideoFile"].ToString() + ".jpg";
      
        string filepath = Server.MapPath("./") + strImagePath;

        // The thumbnail URL is used only when the .jpg exists on disk; otherwise a placeholder
        // image is shown.
        if (File.Exists(filepath))
        {
            ((Image)e.Item.FindControl("ImgVideo")).ImageUrl = strImagePath;
        }
        else
        {
            ((Image)e.Item.FindControl("ImgVideo")).ImageUrl = "Images/flashvideo.jpg";
        }
        // A Commend value of 1 shows the badge, and any other value hides it.
        if (drv["Commend"].ToString() == "1")
        {
            ((Image)e.Item.FindControl("ImgBest")).Visible = true;
            ((Image)e.Item.FindControl("ImgBest")).ImageUrl = "Images/best.gif";
        }
        else
        {
            ((Image)e.Item.FindControl("ImgBest")).Visible = false;
        }
     
    }
    protected void Pager_PageChanged(object sender, EventArgs e)
    {
        // BindData reads Pager.CurrentPageIndex, so the rebind fetches whatever page the pager now
        // points at.
        BindData();
    }
}
