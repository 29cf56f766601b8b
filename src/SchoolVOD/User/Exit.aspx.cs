/*
 * Logs the user out. Page_Load turns away visitors who are not logged in, the cancel button
 * returns to Welcome.aspx, and the OK button empties and ends the session before moving the
 * browser to the site root.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class User_Exit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            VOD MyVOD = new VOD();
            bool blnLogin = MyVOD.CheckUserLogin();
            if (blnLogin == false)
            {
                Response.Redirect("../Login.aspx");
                return;
            }
        }
    }
    protected void btnCancle_Click(object sender, EventArgs e)
    {
        Response.Redirect("Welcome.aspx");
    }
    protected void btnOK_Click(object sender, EventArgs e)
    {
         // UserID is blanked before Clear and Abandon, so code that reads it later in this request
         // gets an empty string rather than the old ID.
         Session["UserID"] = "";
         this.Session.Clear();
         this.Session.Abandon();
        // The script sets window.top rather than the current frame, so the whole framed layout
        // leaves, not just this page.
        Response.Write("<script language='javascript'>window.top.location='../';</script>");
    }
}
