<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Menu.aspx.cs" Inherits="User_Menu" %>
<html>
<head runat="server"><title>菜单</title></head>
<body>
<form id="form1" runat="server">
<C1:C1WebTreeView ID="TVMenu" runat="server" Target="main">
<Items>
<C1:C1WebTreeViewItem Text="首页" NavigateUrl="Welcome.aspx" />
<C1:C1WebTreeViewItem Text="视频分类" />
<C1:C1WebTreeViewItem Text="学科专题" />
<C1:C1WebTreeViewItem Text="最新视频" NavigateUrl="New.aspx" />
<C1:C1WebTreeViewItem Text="推荐视频" NavigateUrl="Commend.aspx" />
<C1:C1WebTreeViewItem Text="视频目录" NavigateUrl="ClassVideo.aspx" />
<C1:C1WebTreeViewItem Text="视频搜索" NavigateUrl="Search.aspx" />
<C1:C1WebTreeViewItem Text="上传视频" NavigateUrl="Upload.aspx" />
<C1:C1WebTreeViewItem Text="我的视频" NavigateUrl="MyVideo.aspx" />
<C1:C1WebTreeViewItem Text="我的收藏" NavigateUrl="MyFavorite.aspx" />
<C1:C1WebTreeViewItem Text="网站公告" NavigateUrl="Affiche.aspx" />
<C1:C1WebTreeViewItem Text="退出系统" NavigateUrl="Exit.aspx" />
</Items>
</C1:C1WebTreeView>
</form>
</body>
</html>
