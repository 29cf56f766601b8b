/*
 * Builds the user's navigation tree after a login check. It fills the second and third top-level
 * nodes of TVMenu with one child link per video class and per video subject, read from the
 * Admin_Class and Admin_Subject procedures.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using C1.Web.Command;
using System.Data.SqlClient;
public partial class User_Menu : System.Web.UI.Page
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

            //绑定视频类别
            C1WebTreeViewItem ClassMenu = (C1WebTreeViewItem)TVMenu.Items[1];
            // The child group has to exist before items can be added to ChildGroup.Items below.
            ClassMenu.CreateChildGroup();
            SqlDataReader dr = SqlServer.ExecuteReader(CommandType.StoredProcedure, "Admin_Class", new SqlParameter("@Action", "Select"));
            while (dr.Read())
            {
                // The link carries the class ID and its name, which Class.aspx can read from its
                // query string; the name is appended as it is, with no URL encoding.
                ClassMenu.ChildGroup.Items.Add(new C1WebTreeViewItem(dr["ClassName"].ToString(), "Class.aspx?ID=" + dr["ClassID"].ToString() + "&Name=" + dr["ClassName"].ToString()));
            }
            // The same variable is reused for the subject reader, so this reader is closed first.
            dr.Close();

            //绑定视频专题
            C1WebTreeViewItem SubjectMenu = (C1WebTreeViewItem)TVMenu.Items[2];
            SubjectMenu.CreateChildGroup();
            dr = SqlServer.ExecuteReader(CommandType.StoredProcedure, "Admin_Subject", new SqlParameter("@Action", "Select"));
            while (dr.Read())
            {
                // Same pattern as the class links, pointing at Subject.aspx, whose code reads the
                // ID and Name values.
                SubjectMenu.ChildGroup.Items.Add(new C1WebTreeViewItem(dr["SubjectName"].ToString(), "Subject.aspx?ID=" + dr["SubjectID"].ToString() + "&Name=" + dr["SubjectName"].ToString()));
            }
            dr.Close();
        }
    }
}
