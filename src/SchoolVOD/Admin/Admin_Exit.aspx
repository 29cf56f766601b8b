<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Admin_Exit.aspx.cs" Inherits="Admin_Admin_Exit" %>
<html>
<head runat="server"><title>退出管理</title></head>
<body>
<form id="form1" runat="server">
<h3>确定要退出后台管理吗？</h3>
<asp:Button ID="btnOK" runat="server" Text="确定退出" OnClick="btnOK_Click" />
<asp:Button ID="btnCancle" runat="server" Text="取消" OnClick="btnCancle_Click" />
</form>
</body>
</html>
