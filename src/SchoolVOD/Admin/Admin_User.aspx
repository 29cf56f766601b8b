<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Admin_User.aspx.cs" Inherits="Admin_Admin_User" %>
<html>
<head runat="server"><title>用户管理</title></head>
<body>
<form id="form1" runat="server">
<h3>用户管理</h3>
<asp:GridView ID="GridViewUser" runat="server" DataSourceID="UserSource" DataKeyNames="UserID" AutoGenerateColumns="false">
<Columns>
<asp:BoundField DataField="UserID" HeaderText="编号" ReadOnly="true" />
<asp:BoundField DataField="UserName" HeaderText="用户名" ReadOnly="true" />
<asp:TemplateField HeaderText="真实姓名">
<ItemTemplate><%# Eval("RealName") %></ItemTemplate>
<EditItemTemplate><asp:TextBox ID="RealName" runat="server" Text='<%# Bind("RealName") %>' /></EditItemTemplate>
</asp:TemplateField>
<asp:BoundField DataField="Uploads" HeaderText="上传数" ReadOnly="true" />
<asp:BoundField DataField="LoginTimes" HeaderText="登录次数" ReadOnly="true" />
<asp:TemplateField HeaderText="激活">
<ItemTemplate><%# Eval("Active").ToString() == "1" ? "已激活" : "未激活" %></ItemTemplate>
<EditItemTemplate><asp:DropDownList ID="Active" runat="server" SelectedValue='<%# Bind("Active") %>'><asp:ListItem Value="1">已激活</asp:ListItem><asp:ListItem Value="0">未激活</asp:ListItem></asp:DropDownList></EditItemTemplate>
</asp:TemplateField>
<asp:CommandField ShowEditButton="true" ShowDeleteButton="true" EditText="编辑" UpdateText="保存" CancelText="取消" DeleteText="删除" />
</Columns>
</asp:GridView>
<h3>添加用户</h3>
<asp:FormView ID="FormViewUser" runat="server" DataSourceID="UserSource" DefaultMode="Insert">
<InsertItemTemplate>
用户名：<asp:TextBox ID="UserName" runat="server" Text='<%# Bind("UserName") %>' /><br />
密　码：<asp:TextBox ID="Password" runat="server" TextMode="Password" Text='<%# Bind("Password") %>' /><br />
真实姓名：<asp:TextBox ID="RealName" runat="server" Text='<%# Bind("RealName") %>' /><br />
<asp:Button ID="btnInsert" runat="server" CommandName="Insert" Text="添加" />
</InsertItemTemplate>
</asp:FormView>
<asp:SqlDataSource ID="UserSource" runat="server" ConnectionString="<%$ ConnectionStrings:SchoolVOD %>"
 SelectCommand="SELECT UserID, UserName, RealName, Uploads, LoginTimes, Active FROM Users ORDER BY UserID DESC"
 UpdateCommand="UPDATE Users SET RealName = @RealName, Active = @Active WHERE UserID = @UserID"
 DeleteCommand="DELETE FROM Users WHERE UserID = @UserID"
 InsertCommand="INSERT INTO Users (UserName, Password, RealName) VALUES (@UserName, UPPER(MD5(@Password)), @RealName)" />
</form>
</body>
</html>
