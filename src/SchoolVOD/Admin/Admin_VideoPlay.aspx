<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Admin_VideoPlay.aspx.cs" Inherits="Admin_VideoPlay" %>
<html>
<head runat="server"><title>视频预览</title></head>
<body>
<form id="form1" runat="server">
<asp:DataList ID="DLVideo" runat="server">
<ItemTemplate>
<h3><%# Eval("VideoName") %></h3>
<embed src="../Files/<%# Eval("VideoFile") %>.flv" width="400" height="300" /><br />
标签：<%# Eval("VideoTag") %><br />
分类：<%# Eval("ClassName") %> 学科：<%# Eval("SubjectName") %><br />
上传者：<%# Eval("UserName") %> 大小：<%# Eval("FileSize") %><br />
播放次数：<%# Eval("PlayCount") %> 上传时间：<%# Eval("AddTime") %>
</ItemTemplate>
</asp:DataList>
<a href="Admin_Video.aspx">返回视频管理</a>
</form>
</body>
</html>
