/*
 * Shows a paged list of notices to logged-in users. Page_Load checks the login, asks the "Paging"
 * procedure for the total row count and then binds the first page. BindData fetches the page the
 * Pager control currently points at, and Pager_PageChanged calls it again whenever the pager
 * moves.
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

public partial class Affiche : System.Web.UI.Page
{
    VOD MyVOD = new VOD();
    protected void Page_Load(object sender, EventArgs e)
    {
        // This runs on the first load, and also on any postback where the login check fails, so
        // that such a request is redirected; a postback from a logged-in user skips it and rebinds
        // only through Pager_PageChanged.
        if (!IsPostBack || !MyVOD.CheckUserLogin())
        {
            bool blnLogin = MyVOD.CheckUserLogin();
            if (blnLogin == false)
            {
                Response.Redirect("../Login.aspx");
                return;
            }

            // With @doCount set to 1 the procedure returns a single count, which is cast to int
            // and fed to the pager so it can size its page links.
            Pager.RecordCount = (int)SqlServer.ExecuteScalar(CommandType.StoredProcedure, "Paging", new SqlParameter("@TableName", "Affiche"),new SqlParameter("@doCount", 1));
            BindData();
        }
    }

    private void BindData()
    {
        // Pages are ordered on the ID field; the SqlDbType overload gives @doCount only a type
        // with no value, unlike the counting call.
        DLAffiche.DataSource = SqlServer.ExecuteReader(CommandType.StoredProcedure, "Paging", new SqlParameter("@TableName", "Affiche"),  new SqlParameter("@FieldName", "ID"), new SqlParameter("@PageSize", Pager.PageSize), new SqlParameter("@PageIndex", Pager.CurrentPageIndex), new SqlParameter("@doCount", SqlDbType.BigInt), new SqlParameter("@OrderType", 1));
        DLAffiche.DataBind();
    }

    protected void Pager_PageChanged(object sender, EventArgs e)
    {
        BindData();
    }
}
