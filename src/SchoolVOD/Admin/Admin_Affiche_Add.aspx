<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Admin_Affiche_Add.aspx.cs" Inherits="Admin_Admin_Affiche_Add" %>
<html>
<head runat="server"><title>发布公告</title></head>
<body>
<form id="form1" runat="server">
<h3>发布公告</h3>
公告标题：<asp:TextBox ID="Title" runat="server" Width="400" /><br />
<FCKeditorV2:FCKeditor ID="Editor" runat="server" /><br />
<asp:Button ID="btnOK" runat="server" Text="发布" OnClick="btnOK_Click" />
</form>
</body>
</html>
