/*
 * Shows a browser alert on the page handling the current request; identical messages in one
 * request register once.
 */
using System;
using System.Web;
using System.Web.UI;

/// <summary>
/// 在页面中弹出JavaScript提示框
/// </summary>
public static class MessageBox
{
    public static void Show(string Message)
    {
        Page page = (Page)HttpContext.Current.Handler;
        page.ClientScript.RegisterStartupScript(typeof(MessageBox), Message, "alert('" + Message.Replace("'", "\\'") + "');", true);
    }
}
