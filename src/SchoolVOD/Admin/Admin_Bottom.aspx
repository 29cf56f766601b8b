<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Admin_Bottom.aspx.cs" Inherits="Admin_Admin_Bottom" %>
<html>
<head runat="server"><title>版权</title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="lblCopyright" runat="server" />
</form>
</body>
</html>
