<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="UserInfo" Src="UserInfo.ascx" %>
<%@ Register TagPrefix="uc" TagName="Affiche" Src="ucAffiche.ascx" %>
<%@ Register TagPrefix="uc" TagName="Video" Src="ucVideo.ascx" %>
<html>
<head runat="server"><title>首页</title></head>
<body>
<form id="form1" runat="server">
<uc:UserInfo ID="UserInfo1" runat="server" />
<uc:Affiche ID="Affiche1" runat="server" />
<uc:Video ID="Video1" runat="server" />
</form>
</body>
</html>
