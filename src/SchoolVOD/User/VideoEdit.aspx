<%@ Page Language="C#" AutoEventWireup="true" CodeFile="VideoEdit.aspx.cs" Inherits="User_VideoEdit" %>
<html>
<head runat="server"><title>编辑视频</title></head>
<body>
<form id="form1" runat="server">
<h3>编辑视频</h3>
视频名称：<asp:TextBox ID="VideoName" runat="server" /><br />
视频标签：<asp:TextBox ID="VideoTag" runat="server" /><br />
视频分类：<asp:DropDownList ID="ClassID" runat="server" DataSourceID="SDSClass" DataTextField="ClassName" DataValueField="ClassID" /><br />
学科专题：<asp:DropDownList ID="SubjectID" runat="server" DataSourceID="SDSSubject" DataTextField="SubjectName" DataValueField="SubjectID" /><br />
<asp:Button ID="btnOK" runat="server" Text="保存" OnClick="btnOK_Click" />
<a href="MyVideo.aspx">返回我的视频</a>
<asp:SqlDataSource ID="SDSClass" runat="server" ConnectionString="<%$ ConnectionStrings:SchoolVOD %>" SelectCommand="SELECT ClassID, ClassName FROM Class ORDER BY ClassID" />
<asp:SqlDataSource ID="SDSSubject" runat="server" ConnectionString="<%$ ConnectionStrings:SchoolVOD %>" SelectCommand="SELECT SubjectID, SubjectName FROM Subject ORDER BY SubjectID" />
</form>
</body>
</html>
