<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Admin_Video_Edit.aspx.cs" Inherits="Admin_Admin_Video_Edit" %>
<html>
<head runat="server"><title>编辑视频</title></head>
<body>
<form id="form1" runat="server">
<h3>编辑视频</h3>
视频名称：<asp:TextBox ID="VideoName" runat="server" /><br />
视频标签：<asp:TextBox ID="VideoTag" runat="server" /><br />
视频分类：<asp:DropDownList ID="DDLClass" runat="server" DataSourceID="ClassSource" DataTextField="ClassName" DataValueField="ClassID" /><br />
学科分类：<asp:DropDownList ID="DDLSubject" runat="server" DataSourceID="SubjectSource" DataTextField="SubjectName" DataValueField="SubjectID" /><br />
审核：<asp:DropDownList ID="Active" runat="server"><asp:ListItem Value="1">已审核</asp:ListItem><asp:ListItem Value="0">未审核</asp:ListItem></asp:DropDownList><br />
推荐：<asp:DropDownList ID="Commend" runat="server"><asp:ListItem Value="1">推荐</asp:ListItem><asp:ListItem Value="0">不推荐</asp:ListItem></asp:DropDownList><br />
<asp:Button ID="btnOK" runat="server" Text="保存" OnClick="btnOK_Click" />
<asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" />
<asp:SqlDataSource ID="ClassSource" runat="server" ConnectionString="<%$ ConnectionStrings:SchoolVOD %>" SelectCommand="SELECT ClassID, ClassName FROM Class ORDER BY ClassID" />
<asp:SqlDataSource ID="SubjectSource" runat="server" ConnectionString="<%$ ConnectionStrings:SchoolVOD %>" SelectCommand="SELECT SubjectID, SubjectName FROM Subject ORDER BY SubjectID" />
</form>
</body>
</html>
