/*
 * Lets a logged-in administrator pick an announcement row from GridViewAffiche, loads its title
 * and content through the Admin_Affiche stored procedure with Action Select, and saves edits back
 * through the same procedure with Action Update. The selected row's ID is carried between the two
 * postbacks in lblID, so btnOK_Click only has a valid ID after a selection has filled it.
 * ListPanel and EditPanel are switched so that only one of them shows at a time.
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
using System.Web.Profile;

public partial class Admin_Admin_Affiche_Manager : System.Web.UI.Page
{
    VOD MyVOD = new VOD();
    protected void Page_Load(object sender, EventArgs e)
    {
        // The login check runs on postbacks too, so a postback from someone no longer logged in
        // enters this block and is redirected, while a valid first request just shows the list
        // panel.
        if (!IsPostBack || !MyVOD.CheckAdminLogin())
        {
            if (!MyVOD.CheckAdminLogin())
            {
                Response.Redirect("Admin_Login.aspx");
            }
            else
            {
                ListPanel.Visible = true;
                EditPanel.Visible = false;
            }
        }
    }
    protected void GridViewAffiche_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            // Cell 0 of the selected row is read as the announcement ID, so the grid's first
            // column must hold the key.
            lblID.Text = GridViewAffiche.Rows[GridViewAffiche.SelectedIndex].Cells[0].Text;
            SqlDataReader reader = SqlServer.ExecuteReader(CommandType.StoredProcedure, "Admin_Affiche",
                new SqlParameter("@ID", lblID.Text), new SqlParameter("@Action", "Select"));
            if (reader.Read())
            {
                Title.Text = reader["Title"].ToString();
                Editor.Value = reader["Content"].ToString();
            }
            reader.Close();

            ListPanel.Visible = false;
            EditPanel.Visible = true;

        }
        catch
        {
            MessageBox.Show("错误提示：程序出现异常！");
        }
    }
    protected void btnOK_Click(object sender, EventArgs e)
    {
        try
        {
            if (string.IsNullOrEmpty(Title.Text))
            {
                MessageBox.Show("错误提示：公告标题不能为空！");
                return;
            }
            if (string.IsNullOrEmpty(Editor.Value))
            {
                MessageBox.Show("错误提示：公告内容不能为空！");
                return;
            }

            // lblID still holds the ID set at selection time because label text is kept across
            // postbacks in view state.
            SqlServer.ExecuteNonQuery(CommandType.StoredProcedure, "Admin_Affiche",
                        new SqlParameter("@ID", lblID.Text),
                        new SqlParameter("@Title", Title.Text),
                        new SqlParameter("@Content", Editor.Value),
                        new SqlParameter("@Action", "Update"));

            Title.Text = "";
            Editor.Value = "";

            // Clearing the selection and rebinding makes the list show the updated title when it
            // is shown again.
            GridViewAffiche.SelectedIndex = -1;
            GridViewAffiche.DataBind();
            MessageBox.Show("恭喜：公告编辑成功！");
            ListPanel.Visible = true;
            EditPanel.Visible = false;

        }
        catch
        {
            MessageBox.Show("错误提示：程序出现异常！");
            ListPanel.Visible = true;
            EditPanel.Visible = false;
        }
    }
}
