<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Class.aspx.cs" Inherits="User_Class" %>
<html>
<head runat="server"><title>分类视频</title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="lblTitle" runat="server" /><br />
排序：<asp:DropDownList ID="DownListSort" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DownListSort_SelectedIndexChanged"><asp:ListItem Value="VideoID">最新</asp:ListItem><asp:ListItem Value="PlayCount">人气</asp:ListItem></asp:DropDownList>
<asp:DataList ID="DLMyVideo" runat="server" RepeatColumns="4" OnItemDataBound="DLMyVideo_ItemDataBound"><ItemTemplate>
<a href="VideoPlay.aspx?ID=<%# Eval("VideoID") %>"><asp:Image ID="ImgVideo" runat="server" /><br /><%# Eval("VideoName") %></a><asp:Image ID="ImgBest" runat="server" /><br />
标签：<a href="VideoTag.aspx?Tag=<%# Server.UrlEncode(Eval("VideoTag").ToString()) %>"><%# Eval("VideoTag") %></a><br />
上传：<a href="User.aspx?ID=<%# Eval("UserID") %>&Name=<%# Server.UrlEncode(Eval("UserName").ToString()) %>"><%# Eval("UserName") %></a><br />
点播：<%# Eval("PlayCount") %>次 时间：<%# Eval("AddTime") %>
</ItemTemplate></asp:DataList>
<webdiyer:AspNetPager ID="Pager" runat="server" OnPageChanged="Pager_PageChanged" />
</form>
</body>
</html>
