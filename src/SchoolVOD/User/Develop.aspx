<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Develop.aspx.cs" Inherits="User_Develop" %>
<html>
<head runat="server"><title>开发信息</title></head>
<body>
<form id="form1" runat="server">
<h3>开发信息</h3>
学校视频点播系统，基于 ASP.NET 4 开发。
</form>
</body>
</html>
