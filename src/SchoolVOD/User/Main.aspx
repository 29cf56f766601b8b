<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Main.aspx.cs" Inherits="User_Main" %>
<html>
<head runat="server"><title>视频点播系统</title></head>
<frameset rows="60,*,40">
<frame name="top" src="Top.aspx" />
<frameset cols="180,*">
<frame name="menu" src="Menu.aspx" />
<frame name="main" src="Welcome.aspx" />
</frameset>
<frame name="bottom" src="Bottom.aspx" />
</frameset>
</html>
