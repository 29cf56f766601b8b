<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Admin_Main.aspx.cs" Inherits="Admin_Admin_Main" %>
<html>
<head><title>视频点播系统 - 后台管理</title></head>
<frameset rows="60,*,40">
<frame name="top" src="Admin_Top.aspx" />
<frameset cols="180,*">
<frame name="menu" src="Admin_Menu.aspx" />
<frame name="main" src="Admin_Develop.aspx" />
</frameset>
<frame name="bottom" src="Admin_Bottom.aspx" />
</frameset>
</html>
