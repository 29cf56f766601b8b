<%@ Page Language="C#" AutoEventWireup="true" CodeFile="View.aspx.cs" Inherits="User_View" %>
<html>
<head runat="server"><title>查看公告</title></head>
<body>
<form id="form1" runat="server">
<asp:DataList ID="DLView" runat="server">
<ItemTemplate>
<h3><%# Eval("Title") %></h3>
<div><%# Eval("Content") %></div>
<p>发布时间：<%# Eval("AddTime") %></p>
</ItemTemplate>
</asp:DataList>
<a href="Affiche.aspx">返回公告列表</a>
</form>
</body>
</html>
