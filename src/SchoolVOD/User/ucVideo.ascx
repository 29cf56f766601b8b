<%@ Control Language="C#" AutoEventWireup="true" CodeFile="ucVideo.ascx.cs" Inherits="User_VideoCommend" %>
<h3>推荐视频</h3>
<asp:DataList ID="DLVideo" runat="server" RepeatColumns="4" OnItemDataBound="DLVideo_ItemDataBound">
<ItemTemplate>
<a href="VideoPlay.aspx?ID=<%# Eval("VideoID") %>"><asp:Image ID="ImgVideo" runat="server" Width="120" Height="90" /><br /><%# Eval("VideoName") %></a><br />
标签：<a href="VideoTag.aspx?Tag=<%# Server.UrlEncode(Eval("VideoTag").ToString()) %>"><%# Eval("VideoTag") %></a><br />
上传：<a href="User.aspx?ID=<%# Eval("UserID") %>&amp;Name=<%# Server.UrlEncode(Eval("UserName").ToString()) %>"><%# Eval("UserName") %></a>
</ItemTemplate>
</asp:DataList>
