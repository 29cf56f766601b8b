<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Admin_Video.aspx.cs" Inherits="Admin_Admin_Video" %>
<html>
<head runat="server"><title>视频管理</title></head>
<body>
<form id="form1" runat="server">
<h3>视频管理</h3>
排序：<asp:DropDownList ID="DownListSort" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DownListSort_SelectedIndexChanged">
<asp:ListItem Value="VideoID">最新</asp:ListItem><asp:ListItem Value="PlayCount">人气</asp:ListItem>
</asp:DropDownList>
<asp:DataList ID="DLMyVideo" runat="server" DataKeyField="VideoID" RepeatColumns="4" RepeatDirection="Horizontal" OnItemDataBound="DLMyVideo_ItemDataBound" OnEditCommand="DLMyVideo_EditCommand" OnDeleteCommand="DLMyVideo_DeleteCommand">
<ItemTemplate>
<a name="<%# Eval("VideoID") %>"></a>
<a href="Admin_VideoPlay.aspx?ID=<%# Eval("VideoID") %>"><asp:Image ID="ImgVideo" runat="server" Width="120" Height="90" AlternateText="预览" /></a>
<asp:Image ID="ImgBest" runat="server" AlternateText="推荐" /><br />
<a href="Admin_VideoPlay.aspx?ID=<%# Eval("VideoID") %>"><%# Eval("VideoName") %></a><br />
上传：<%# Eval("UserName") %> 播放：<%# Eval("PlayCount") %> <%# Eval("Active").ToString() == "1" ? "已审核" : "未审核" %><br />
<asp:LinkButton ID="lnkEdit" runat="server" CommandName="edit" Text="编辑" />
<asp:LinkButton ID="lnkDelete" runat="server" CommandName="delete" Text="删除" OnClientClick="return confirm('确定删除该视频吗？');" />
</ItemTemplate>
</asp:DataList>
<webdiyer:AspNetPager ID="Pager" runat="server" OnPageChanged="Pager_PageChanged" />
</form>
</body>
</html>
