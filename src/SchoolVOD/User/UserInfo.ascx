<%@ Control Language="C#" AutoEventWireup="true" CodeFile="UserInfo.ascx.cs" Inherits="User_UserInfo" %>
<h3>用户信息</h3>
欢迎您：<%# UserName %>（<%# RealName %>）<br />
上传视频：<%# Uploads %> 个，登录次数：<%# LoginTimes %> 次<br />
视频总数：<%# VideoTotal %>，推荐视频：<%# CommendTotal %>，用户总数：<%# UserTotal %>
<br />
<embed src="Images/bcastr.swf?bcastr_file=<%# bcastr_file %>" width="480" height="200" type="application/x-shockwave-flash" />
