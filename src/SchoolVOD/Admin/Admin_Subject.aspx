<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Admin_Subject.aspx.cs" Inherits="Admin_Admin_Subject" %>
<html>
<head runat="server"><title>学科分类</title></head>
<body>
<form id="form1" runat="server">
<h3>学科分类</h3>
名称：<asp:TextBox ID="SubjectName" runat="server" />
<asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
<asp:GridView ID="GridViewSubject" runat="server" DataSourceID="SubjectSource" AutoGenerateColumns="false">
<Columns>
<asp:BoundField DataField="SubjectID" HeaderText="编号" />
<asp:BoundField DataField="SubjectName" HeaderText="学科分类" />
</Columns>
</asp:GridView>
<asp:SqlDataSource ID="SubjectSource" runat="server" ConnectionString="<%$ ConnectionStrings:SchoolVOD %>" SelectCommand="SELECT SubjectID, SubjectName FROM Subject ORDER BY SubjectID" />
</form>
</body>
</html>
