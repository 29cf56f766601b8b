<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Top.aspx.cs" Inherits="User_Top" %>
<html>
<head runat="server"><title>视频点播系统</title></head>
<body>
<form id="form1" runat="server">
<b>学校视频点播系统</b>
<a href="Welcome.aspx" target="main">首页</a>
<a href="Upload.aspx" target="main">上传视频</a>
<a href="Develop.aspx" target="main">开发信息</a>
<a href="Exit.aspx" target="main">退出系统</a>
</form>
</body>
</html>
