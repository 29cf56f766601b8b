/*
 * Fills a welcome panel with the signed-in user's details, site totals and a slideshow parameter
 * string. Page_Load runs one User_Welcome call for the user info and a second for the Flash list,
 * stores the results in public string fields, then data-binds the host page so the markup can read
 * those fields.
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

public partial class User_UserInfo : System.Web.UI.UserControl
{
    /// <summary>
    /// These public fields are filled in Page_Load and read by binding expressions when
    /// Page.DataBind runs.
    /// </summary>
    public string UserName;
    public string RealName;
    public string Uploads;
    public string LoginTimes;
    public string VideoTotal;
    public string CommendTotal;
    public string UserTotal;
    public string bcastr_file;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // If several rows come back, the last one's values remain; with no rows, every field
            // stays null.
            SqlDataReader dr = SqlServer.ExecuteReader(CommandType.StoredProcedure, "User_Welcome", new SqlParameter("@UserID", Session["UserID"].ToString()), new SqlParameter("@Action", "UserInfo"));
            while (dr.Read())
            {
                this.UserName = dr["UserName"].ToString();
                this.RealName = dr["RealName"].ToString();
                this.Uploads = dr["Uploads"].ToString();
                this.LoginTimes = dr["LoginTimes"].ToString();
                this.VideoTotal = dr["VideoTotal"].ToString();
                this.CommendTotal = dr["CommendTotal"].ToString();
                this.UserTotal = dr["UserTotal"].ToString();
            }
            dr.Dispose();

            // The Flash action takes no UserID, so the list is the same for every user.
            dr = SqlServer.ExecuteReader(CommandType.StoredProcedure, "User_Welcome", new SqlParameter("@Action", "Flash"));
            string ImageURL = "";
            string LinkURL = "";
            string TitleName = "";
            while (dr.Read())
            {
                // Each row's thumbnail is used only if ../Files/<VideoFile>.jpg exists under this
                // control's page folder; otherwise Images/flashvideo.jpg is used. Every entry ends
                // with a pipe.
                string url = "../Files/" + dr["VideoFile"].ToString() + ".jpg";
                string vurl = Server.MapPath("./") + url;
                if (System.IO.File.Exists(vurl))
                    ImageURL = ImageURL + "../Files/" + dr["VideoFile"].ToString() + ".jpg|";
                else
                    ImageURL += "Images/flashvideo.jpg|";

                LinkURL = LinkURL + "VideoPlay.aspx?ID=" + dr["VideoID"].ToString() + "|";
                TitleName = TitleName + dr["VideoName"].ToString() + "|";
            }
            dr.Dispose();
            // Trailing pipes are trimmed before joining. For example, VideoFile a and b with IDs 5
            // and 7 give
            // "../Files/a.jpg|../Files/b.jpg&bcastr_link=VideoPlay.aspx?ID=5|VideoPlay.aspx?ID=7&bcastr_title="
            // followed by the two names.
            this.bcastr_file = ImageURL.TrimEnd('|') + "&bcastr_link=" + LinkURL.TrimEnd('|') + "&bcastr_title=" + TitleName.TrimEnd('|');
            // Binds the whole host page, not just this control, so every binding expression on the
            // page is evaluated.
            this.Page.DataBind();
        }
    }
}
