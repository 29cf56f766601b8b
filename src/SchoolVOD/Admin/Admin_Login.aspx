<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Admin_Login.aspx.cs" Inherits="Admin_Admin_Login" %>
<html>
<head runat="server"><title>视频点播系统 - 管理员登录</title></head>
<body>
<form id="form1" runat="server">
<h3>管理员登录</h3>
管理员：<asp:TextBox ID="AdminName" runat="server" /><br />
密　码：<asp:TextBox ID="AdminPassword" runat="server" TextMode="Password" /><br />
<asp:ImageButton ID="btnOK" runat="server" ImageUrl="Images/login.gif" AlternateText="登录" OnClick="btnOK_Click" />
</form>
</body>
</html>
