/*
 * Logout confirmation page, checked for admin login on first load. Cancel returns to
 * Admin_Develop.aspx, and OK clears and abandons the session, then loads the site root.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Admin_Admin_Exit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {
            VOD myVOD = new VOD();
            if (!myVOD.CheckAdminLogin())
            {
                Response.Redirect("Admin_Login.aspx");
            }
        }
    }
    protected void btnCancle_Click(object sender, EventArgs e)
    {
        Response.Redirect("Admin_Develop.aspx");
    }
    protected void btnOK_Click(object sender, EventArgs e)
    {
        Session["AdminLogin"] = "";
        Session.Clear();
        Session.Abandon();
        // Targeting window.top replaces the whole frame set, not only the frame this page is in.
        Response.Write("<script language='javascript'>window.top.location='./';</script>");
    }
}
