<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Admin_Affiche_Manager.aspx.cs" Inherits="Admin_Admin_Affiche_Manager" %>
<html>
<head runat="server"><title>公告管理</title></head>
<body>
<form id="form1" runat="server">
<h3>公告管理</h3>
<asp:Panel ID="ListPanel" runat="server">
<asp:GridView ID="GridViewAffiche" runat="server" DataSourceID="AfficheSource" AutoGenerateColumns="false" OnSelectedIndexChanged="GridViewAffiche_SelectedIndexChanged">
<Columns>
<asp:BoundField DataField="ID" HeaderText="编号" />
<asp:BoundField DataField="Title" HeaderText="公告标题" />
<asp:BoundField DataField="AddTime" HeaderText="发布时间" />
<asp:CommandField ShowSelectButton="true" SelectText="编辑" />
</Columns>
</asp:GridView>
<asp:SqlDataSource ID="AfficheSource" runat="server" ConnectionString="<%$ ConnectionStrings:SchoolVOD %>" SelectCommand="SELECT ID, Title, AddTime FROM Affiche ORDER BY ID DESC" />
</asp:Panel>
<asp:Panel ID="EditPanel" runat="server">
编号：<asp:Label ID="lblID" runat="server" /><br />
公告标题：<asp:TextBox ID="Title" runat="server" Width="400" /><br />
<FCKeditorV2:FCKeditor ID="Editor" runat="server" /><br />
<asp:Button ID="btnOK" runat="server" Text="保存" OnClick="btnOK_Click" />
</asp:Panel>
</form>
</body>
</html>
