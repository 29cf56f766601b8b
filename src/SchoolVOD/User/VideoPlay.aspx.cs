/*
 * Shows one video and, when any exist, a list of related videos. On first load, after the login
 * check, User_VideoPlay binds the video's details. A User_VideoTag count then decides whether the
 * related list is fetched and bound. Each related row gets a thumbnail or a fallback image, and a
 * badge when Commend is 1.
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

public partial class User_VideoPlay : System.Web.UI.Page
{
    private VOD MyVOD = new VOD();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (!MyVOD.CheckUserLogin())
                Response.Redirect("../Login.aspx");
            else
            {
                // The raw ID query value is passed to both procedures, which handle a missing or
                // non-numeric ID.
                this.DLVideo.DataSource = SqlServer.ExecuteReader(CommandType.StoredProcedure, "User_VideoPlay", new SqlParameter("@ID", Request.QueryString["ID"]));
                this.DLVideo.DataBind();
                // The count decides the related list: when it is 0 or less, DLMyVideo is never
                // bound and shows nothing.
                if ((int)SqlServer.ExecuteScalar(CommandType.StoredProcedure, "User_VideoTag", new SqlParameter("@ID", Request.QueryString["ID"]), new SqlParameter("@Action", "PlayCount")) > 0)
                {
                    this.DLMyVideo.DataSource = SqlServer.ExecuteReader(CommandType.StoredProcedure, "User_VideoTag", new SqlParameter("@ID", Request.QueryString["ID"]), new SqlParameter("@Action", "Play"));
                    this.DLMyVideo.DataBind();
                }
            }
        }
    }
    protected void DLMyVideo_ItemDataBound(object sender, DataListItemEventArgs e)
    {
        // Any exception while formatting a row is swallowed, so that row keeps whatever image
        // settings were made before it failed.
        try
        {
            System.Data.Common.DbDataRecord ddr = (System.Data.Common.DbDataRecord)e.Item.DataItem;

            // The thumbnail path is used only if the .jpg exists relative to this page's folder;
            // otherwise Images/flashvideo.jpg is shown.
            string url = "../Files/" + ddr["VideoFile"].ToString() + ".jpg";
            string vurl = Server.MapPath("./") + url;
            if (File.Exists(vurl))
                ((Image)e.Item.FindControl("ImgVideo")).ImageUrl = url;
            else
                ((Image)e.Item.FindControl("ImgVideo")).ImageUrl = "Images/flashvideo.jpg";

            // The badge shows only when Commend's text is exactly "1".
            if (ddr["Commend"].ToString() == "1")
            {
                ((Image)e.Item.FindControl("ImgBest")).Visible = true;
                ((Image)e.Item.FindControl("ImgBest")).ImageUrl = "Images/best.gif";
            }
            else
                ((Image)e.Item.FindControl("ImgBest")).Visible = false;
        }
        catch
        {
        }
    }
}
