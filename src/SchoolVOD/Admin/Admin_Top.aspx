<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Admin_Top.aspx.cs" Inherits="Admin_Admin_Top" %>
<html>
<head runat="server"><title>视频点播系统</title></head>
<body>
<form id="form1" runat="server">
<h2>视频点播系统 后台管理</h2>
</form>
</body>
</html>
