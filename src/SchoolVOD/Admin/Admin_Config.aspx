<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Admin_Config.aspx.cs" Inherits="Admin_Admin_Config" %>
<html>
<head runat="server"><title>系统设置</title></head>
<body>
<form id="form1" runat="server">
<h3>系统设置</h3>
版权声明：<asp:TextBox ID="Copyright" runat="server" Width="400" /><br />
注册用户自动激活：<asp:DropDownList ID="UserActive" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:DropDownList><br />
上传视频自动审核：<asp:DropDownList ID="VideoActive" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:DropDownList><br />
每页视频数：<asp:TextBox ID="PageSize" runat="server" /><br />
管理员名称：<asp:TextBox ID="AdminName" runat="server" />（不修改请留空）<br />
管理员密码：<asp:TextBox ID="AdminPassword" runat="server" TextMode="Password" />（不修改请留空）<br />
<asp:Button ID="btnOK" runat="server" Text="保存设置" OnClick="btnOK_Click" />
</form>
</body>
</html>
