/*
 * Checks session flags set at login and reads site settings from the Admin_Config procedure. Each
 * settings property runs that procedure again and takes the named column of its first row. When no
 * row comes back, the property gives an empty string.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;

/// <summary>
/// 登录验证与系统设置
/// </summary>
public class VOD
{
    public bool CheckUserLogin()
    {
        object UserID = HttpContext.Current.Session["UserID"];
        return UserID != null && UserID.ToString() != "";
    }

    public bool CheckAdminLogin()
    {
        // Convert.ToString turns a missing key into an empty string, so only the exact value OK
        // counts.
        return Convert.ToString(HttpContext.Current.Session["AdminLogin"]) == "OK";
    }

    public string PageSize
    {
        get { return Config("PageSize"); }
    }

    public string Copyright
    {
        get { return Config("Copyright"); }
    }

    public string VideoActive
    {
        get { return Config("VideoActive"); }
    }

    private string Config(string Name)
    {
        SqlDataReader dr = SqlServer.ExecuteReader(CommandType.StoredProcedure, "Admin_Config", new SqlParameter("@Action", "List"));
        string Value = dr.Read() ? dr[Name].ToString() : "";
        dr.Dispose();
        return Value;
    }
}
