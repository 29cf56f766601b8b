<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Admin_Menu.aspx.cs" Inherits="Admin_Admin_Menu" %>
<html>
<head runat="server"><title>管理菜单</title></head>
<body>
<form id="form1" runat="server">
<C1:C1WebTreeView ID="TVMenu" runat="server" Target="main">
<Items>
<C1:C1WebTreeViewItem Text="视频管理" NavigateUrl="Admin_Video.aspx" />
<C1:C1WebTreeViewItem Text="发布公告" NavigateUrl="Admin_Affiche_Add.aspx" />
<C1:C1WebTreeViewItem Text="公告管理" NavigateUrl="Admin_Affiche_Manager.aspx" />
<C1:C1WebTreeViewItem Text="视频分类" NavigateUrl="Admin_Class.aspx" />
<C1:C1WebTreeViewItem Text="学科分类" NavigateUrl="Admin_Subject.aspx" />
<C1:C1WebTreeViewItem Text="系统设置" NavigateUrl="Admin_Config.aspx" />
<C1:C1WebTreeViewItem Text="用户管理" NavigateUrl="Admin_User.aspx" />
<C1:C1WebTreeViewItem Text="退出管理" NavigateUrl="Admin_Exit.aspx" />
</Items>
</C1:C1WebTreeView>
</form>
</body>
</html>
