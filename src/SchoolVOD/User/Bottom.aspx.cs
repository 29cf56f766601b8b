using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class User_Bottom : System.Web.UI.Page
{
    /// <summary>
    /// Runs only on the first request; a postback neither checks the login again nor resets the
    /// footer text.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            VOD MyVOD = new VOD();
            if (!MyVOD.CheckUserLogin())
                Response.Redirect("../Login.aspx");
            else
                this.lblCopyright.Text = MyVOD.Copyright;
        }
    }
}
