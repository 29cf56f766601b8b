<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Login.aspx.cs" Inherits="Login" %>
<html>
<head runat="server"><title>视频点播系统 - 用户登录</title></head>
<body>
<form id="form1" runat="server">
<h3>用户登录</h3>
用户名：<asp:TextBox ID="UserName" runat="server" /><br />
密　码：<asp:TextBox ID="Password" runat="server" TextMode="Password" /><br />
<asp:ImageButton ID="btnOK" runat="server" ImageUrl="Images/login.gif" AlternateText="登录" OnClick="btnOK_Click" />
<p><a href="Admin/">管理员登录</a></p>
</form>
</body>
</html>
