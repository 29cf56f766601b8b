<%@ Page Language="C#" AutoEventWireup="true" CodeFile="MyVideo.aspx.cs" Inherits="User_MyVideo" %>
<html>
<head runat="server"><title>我的视频</title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="lblTitle" runat="server" />
排序：<asp:DropDownList ID="DownListSort" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DownListSort_SelectedIndexChanged">
<asp:ListItem Value="VideoID">最新</asp:ListItem><asp:ListItem Value="PlayCount">人气</asp:ListItem>
</asp:DropDownList>
<asp:DataList ID="DLMyVideo" runat="server" DataKeyField="VideoID" RepeatColumns="4" OnItemDataBound="DLMyVideo_ItemDataBound" OnEditCommand="DLMyVideo_EditCommand" OnDeleteCommand="DLMyVideo_DeleteCommand">
<ItemTemplate>
<a href="VideoPlay.aspx?ID=<%# Eval("VideoID") %>"><asp:Image ID="ImgVideo" runat="server" Width="120" Height="90" /><br /><%# Eval("VideoName") %></a>
<asp:Image ID="ImgBest" runat="server" AlternateText="推荐" /><br />
标签：<a href="VideoTag.aspx?Tag=<%# Server.UrlEncode(Eval("VideoTag").ToString()) %>"><%# Eval("VideoTag") %></a><br />
上传：<a href="User.aspx?ID=<%# Eval("UserID") %>&amp;Name=<%# Server.UrlEncode(Eval("UserName").ToString()) %>"><%# Eval("UserName") %></a><br />
播放：<%# Eval("PlayCount") %> 次
<asp:LinkButton ID="lnkEdit" runat="server" CommandName="edit" Text="编辑" />
<asp:LinkButton ID="lnkDelete" runat="server" CommandName="delete" Text="删除" />
</ItemTemplate>
</asp:DataList>
<webdiyer:AspNetPager ID="Pager" runat="server" OnPageChanged="Pager_PageChanged" />
</form>
</body>
</html>
