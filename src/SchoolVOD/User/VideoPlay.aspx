<%@ Page Language="C#" AutoEventWireup="true" CodeFile="VideoPlay.aspx.cs" Inherits="User_VideoPlay" %>
<html>
<head runat="server"><title>视频播放</title></head>
<body>
<form id="form1" runat="server">
<asp:DataList ID="DLVideo" runat="server"><ItemTemplate>
<h3><%# Eval("VideoName") %></h3>
<embed src="../Files/<%# Eval("VideoFile") %>.flv" width="480" height="360" /><br />
标签：<a href="VideoTag.aspx?Tag=<%# Server.UrlEncode(Eval("VideoTag").ToString()) %>"><%# Eval("VideoTag") %></a>
分类：<a href="Class.aspx?ID=<%# Eval("ClassID") %>&Name=<%# Server.UrlEncode(Eval("ClassName").ToString()) %>"><%# Eval("ClassName") %></a>
学科：<a href="Subject.aspx?ID=<%# Eval("SubjectID") %>&Name=<%# Server.UrlEncode(Eval("SubjectName").ToString()) %>"><%# Eval("SubjectName") %></a>
上传：<a href="User.aspx?ID=<%# Eval("UserID") %>&Name=<%# Server.UrlEncode(Eval("UserName").ToString()) %>"><%# Eval("UserName") %></a><br />
点播：<%# Eval("PlayCount") %>次 大小：<%# Eval("FileSize") %> 时间：<%# Eval("AddTime") %><br />
<a href="PlayAction.aspx?Action=Favorite&ID=<%# Eval("VideoID") %>" target="_blank">收藏</a>
<a href="PlayAction.aspx?Action=Download&ID=<%# Eval("VideoID") %>" target="_blank">下载</a>
评分：<a href="PlayAction.aspx?Action=Grade&ID=<%# Eval("VideoID") %>&Fen=1" target="_blank">1分</a>
<a href="PlayAction.aspx?Action=Grade&ID=<%# Eval("VideoID") %>&Fen=2" target="_blank">2分</a>
<a href="PlayAction.aspx?Action=Grade&ID=<%# Eval("VideoID") %>&Fen=3" target="_blank">3分</a>
<a href="PlayAction.aspx?Action=Grade&ID=<%# Eval("VideoID") %>&Fen=4" target="_blank">4分</a>
<a href="PlayAction.aspx?Action=Grade&ID=<%# Eval("VideoID") %>&Fen=5" target="_blank">5分</a>
</ItemTemplate></asp:DataList>
<h4>相关视频</h4>
<asp:DataList ID="DLMyVideo" runat="server" RepeatColumns="4" OnItemDataBound="DLMyVideo_ItemDataBound"><ItemTemplate>
<a href="VideoPlay.aspx?ID=<%# Eval("VideoID") %>"><asp:Image ID="ImgVideo" runat="server" /><br /><%# Eval("VideoName") %></a><asp:Image ID="ImgBest" runat="server" /><br />
点播：<%# Eval("PlayCount") %>次
</ItemTemplate></asp:DataList>
</form>
</body>
</html>
