<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Affiche.aspx.cs" Inherits="Affiche" %>
<html>
<head runat="server"><title>网站公告</title></head>
<body>
<form id="form1" runat="server">
<h3>网站公告</h3>
<asp:DataList ID="DLAffiche" runat="server">
<ItemTemplate><a href="View.aspx?ID=<%# Eval("ID") %>"><%# Eval("Title") %></a> <%# Eval("AddTime") %></ItemTemplate>
</asp:DataList>
<webdiyer:AspNetPager ID="Pager" runat="server" OnPageChanged="Pager_PageChanged" />
</form>
</body>
</html>
