<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Admin_Develop.aspx.cs" Inherits="Admin_Admin_Develop" %>
<html>
<head runat="server"><title>欢迎</title></head>
<body>
<form id="form1" runat="server">
<h3>欢迎使用视频点播系统后台管理</h3>
<p>在左侧菜单中可以审核、推荐和删除视频，发布和编辑公告，管理视频分类、学科分类和用户，修改系统设置。</p>
</form>
</body>
</html>
