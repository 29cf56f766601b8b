<%@ Control Language="C#" AutoEventWireup="true" CodeFile="ucAffiche.ascx.cs" Inherits="User_Affiche" %>
<h3>最新公告</h3>
<asp:DataList ID="DLAffiche" runat="server">
<ItemTemplate><a href="View.aspx?ID=<%# Eval("ID") %>"><%# Eval("Title") %></a> <%# Eval("AddTime") %></ItemTemplate>
</asp:DataList>
<a href="Affiche.aspx">更多公告</a>
