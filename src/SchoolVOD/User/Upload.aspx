<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Upload.aspx.cs" Inherits="User_Upload" %>
<html>
<head runat="server"><title>上传视频</title></head>
<body>
<form id="form1" runat="server">
<h3>上传视频</h3>
视频文件：<Upload:InputFile ID="InputFiletoUpload" runat="server" />
<asp:Button ID="btnUpload" runat="server" Text="上传" OnClick="btnUpload_Click" />
<asp:Label ID="lblUpdateStatus" runat="server" /><br />
视频名称：<asp:TextBox ID="VideoName" runat="server" /><br />
视频标签：<asp:TextBox ID="VideoTag" runat="server" /><br />
视频分类：<asp:DropDownList ID="ClassID" runat="server" DataSourceID="SDSClass" DataTextField="ClassName" DataValueField="ClassID" /><br />
学科专题：<asp:DropDownList ID="SubjectID" runat="server" DataSourceID="SDSSubject" DataTextField="SubjectName" DataValueField="SubjectID" /><br />
视频路径：<asp:TextBox ID="VideoFile" runat="server" ReadOnly="true" /><br />
文件大小：<asp:TextBox ID="FileSize" runat="server" ReadOnly="true" /><br />
<asp:Button ID="btnOK" runat="server" Text="保存" OnClick="btnOK_Click" />
<asp:SqlDataSource ID="SDSClass" runat="server" ConnectionString="<%$ ConnectionStrings:SchoolVOD %>" SelectCommand="SELECT ClassID, ClassName FROM Class ORDER BY ClassID" />
<asp:SqlDataSource ID="SDSSubject" runat="server" ConnectionString="<%$ ConnectionStrings:SchoolVOD %>" SelectCommand="SELECT SubjectID, SubjectName FROM Subject ORDER BY SubjectID" />
</form>
</body>
</html>
