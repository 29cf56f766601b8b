using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Admin_Admin_Bottom : System.Web.UI.Page
{
    VOD myVOD = new VOD();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack) 
        {
            if (!myVOD.CheckAdminLogin())
            {
                Response.Redirect("Admin_Login.aspx");
            }
            else
            {
                lblCopyright.Text = myVOD.Copyright;
            }
        }
    }
}
