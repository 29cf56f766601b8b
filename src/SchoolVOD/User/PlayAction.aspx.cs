/*
 * Carries out one user action per request, chosen by the Action query value, and answers mostly
 * with script that shows an alert and closes the window. Download looks up the video's file
 * through User_Download and redirects to its .flv under ../Files/. Favorite and Grade call
 * User_Favorite and User_Grade with the session UserID and the ID query value. Any other Action
 * value gets an error alert. The login check runs first, and a failing visitor is redirected to
 * the login page.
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

public partial class User_PlayAction : System.Web.UI.Page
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
                if (Request.QueryString["Action"] == "Download")
                {
                    try
                    {
                        string url = "../Files/";
                        // A missing ID makes ToString throw here, and the catch below turns that
                        // into the failure alert.
                        SqlDataReader dr = SqlServer.ExecuteReader(CommandType.StoredProcedure, "User_Download", new SqlParameter("@VideoID", Request.QueryString["ID"].ToString()));
                        // Each row read appends its VideoFile and .flv, so one row gives
                        // ../Files/<VideoFile>.flv. With no rows, the redirect goes to ../Files/
                        // itself.
                        while (dr.Read())
                            url = url + dr["VideoFile"] + ".flv";
                        dr.Dispose();
                        Response.Redirect(url);
                    }
                    catch
                    {
                        // The bare catch handles any exception raised by the lookup or the
                        // redirect.
                        Response.Write("<script language='javascript'>alert('抱歉：当前视频下载失败！');</script>");
                    }
                    finally
                    {
                        // The finally block writes the window-closing script whether the try
                        // completes or throws.
                        Response.Write("<script language='javascript'>window.close();</script>");
                    }
                }
                else if (Request.QueryString["Action"] == "Favorite")
                {
                    try
                    {
                        // Adds the favorite with Action Add. A missing session UserID or ID query
                        // value throws before the call, which leads to the failure alert.
                        SqlServer.ExecuteNonQuery(CommandType.StoredProcedure, "User_Favorite",
                            new SqlParameter("@UserID", Session["UserID"].ToString()),
                            new SqlParameter("@VideoID", Request.QueryString["ID"].ToString()),
                            new SqlParameter("@Action", "Add"));
                        Response.Write("<script language='javascript'>alert('恭喜：当前视频成功收藏！');</script>");
                        Response.Write("<script language='javascript'>window.close();</script>");
                    }
                    catch
                    {
                        Response.Write("<script language='javascript'>alert('抱歉：当前视频收藏失败！');</script>");
                        Response.Write("<script language='javascript'>window.close();</script>");
                    }
                }
                else if (Request.QueryString["Action"] == "Grade")
                {
                    try
                    {
                        // Fen is passed as a string to @Grade. A missing Fen, ID or UserID throws
                        // inside the try and produces the failure alert.
                        SqlServer.ExecuteNonQuery(CommandType.StoredProcedure, "User_Grade",
                            new SqlParameter("UserID", Session["UserID"].ToString()),
                            new SqlParameter("@VideoID", Request.QueryString["ID"].ToString()),
                            new SqlParameter("@Grade", Request.QueryString["Fen"].ToString()));
                        Response.Write("<script language='javascript'>alert('恭喜：当前视频评分成功！');</script>");
                        Response.Write("<script language='javascript'>window.close();</script>");
                    }
                    catch
                    {
                        Response.Write("<script language='javascript'>alert('抱歉：当前视频评分失败！');</script>");
                        Response.Write("<script language='javascript'>window.close();</script>");
                    }
                }
                else
                {
                    // Reached for any Action other than Download, Favorite or Grade, including
                    // when Action is missing.
                    Response.Write("<script language='javascript'>alert('抱歉：你的操作有误！');</script>");
                    Response.Write("<script language='javascript'>window.close();</script>");
                }
            }
        }
    }
}
