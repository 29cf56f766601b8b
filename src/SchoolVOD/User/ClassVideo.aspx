<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ClassVideo.aspx.cs" Inherits="User_ClassVideo" %>
<html>
<head runat="server"><title>视频目录</title></head>
<body>
<form id="form1" runat="server">
<h4>视频分类</h4>
<asp:DataList ID="DLClass" runat="server" RepeatColumns="6"><ItemTemplate><a href="Class.aspx?ID=<%# Eval("ClassID") %>&Name=<%# Server.UrlEncode(Eval("ClassName").ToString()) %>"><%# Eval("ClassName") %></a></ItemTemplate></asp:DataList>
<h4>学科</h4>
<asp:DataList ID="DLSubject" runat="server" RepeatColumns="6"><ItemTemplate><a href="Subject.aspx?ID=<%# Eval("SubjectID") %>&Name=<%# Server.UrlEncode(Eval("SubjectName").ToString()) %>"><%# Eval("SubjectName") %></a></ItemTemplate></asp:DataList>
<h4>视频标签</h4>
<asp:DataList ID="DLTag" runat="server" RepeatColumns="6"><ItemTemplate><a href="VideoTag.aspx?Tag=<%# Server.UrlEncode(Eval("VideoTag").ToString()) %>"><%# Eval("VideoTag") %></a></ItemTemplate></asp:DataList>
</form>
</body>
</html>
