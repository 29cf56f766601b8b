<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Exit.aspx.cs" Inherits="User_Exit" %>
<html>
<head runat="server"><title>退出系统</title></head>
<body>
<form id="form1" runat="server">
<h3>确定要退出系统吗？</h3>
<asp:Button ID="btnOK" runat="server" Text="确定" OnClick="btnOK_Click" />
<asp:Button ID="btnCancle" runat="server" Text="取消" OnClick="btnCancle_Click" />
</form>
</body>
</html>
