<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Admin_Class.aspx.cs" Inherits="Admin_Admin_Class" %>
<html>
<head runat="server"><title>视频分类</title></head>
<body>
<form id="form1" runat="server">
<h3>视频分类</h3>
名称：<asp:TextBox ID="ClassName" runat="server" />
<asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
<asp:GridView ID="GridViewClass" runat="server" DataSourceID="ClassSource" AutoGenerateColumns="false">
<Columns>
<asp:BoundField DataField="ClassID" HeaderText="编号" />
<asp:BoundField DataField="ClassName" HeaderText="视频分类" />
</Columns>
</asp:GridView>
<asp:SqlDataSource ID="ClassSource" runat="server" ConnectionString="<%$ ConnectionStrings:SchoolVOD %>" SelectCommand="SELECT ClassID, ClassName FROM Class ORDER BY ClassID" />
</form>
</body>
</html>
