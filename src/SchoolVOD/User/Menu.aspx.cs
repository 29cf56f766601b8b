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

            //绑定视频类别视频类别
            C1WebTreeViewItem ClassMenu = (C1WebTreeViewItem)TVMenu.Items[1];
            ClassMenu.CreateChildGroup();
            SqlDataReader dt = SqlServer.ExecuteReader(CommandType.StoredProcedure, "Admin_Class", new SqlParameter("@Action", "Select"));
            while (dt.Read())
            {
                ClassMenu.ChildGroup.Items.Add(new C1WebTreeViewItem(dt["ClassName"].ToString(), "Class.aspx?ID=" + dt["ClassID"].ToString() + "&Name=" + dt["ClassName"].ToString()));
            }
            dt.Close();

            //绑定视视频专题
            C1WebTreeViewItem SubjectMenu = (C1WebTreeViewItem)TVMenu.Items[2];
            SubjectMenu.CreateChildGroup();
            dt = SqlServer.ExecuteReader(CommandType.StoredProcedure, "Admin_Subject", new SqlParameter("@Action", "Select"));
            while (dt.Read())
            {
                SubjectMenu.ChildGroup.Items.Add(new C1WebTreeViewItem(dt["SubjectName"].ToString(), "Subject.aspx?ID=" + dt["SubjectID"].ToString() + "&Name=" + dt["SubjectName"].ToString()));
            }
            dt.Close();
        }
    }
}
