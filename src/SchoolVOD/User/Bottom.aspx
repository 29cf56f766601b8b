<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Bottom.aspx.cs" Inherits="User_Bottom" %>
<html>
<head runat="server"><title>版权</title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="lblCopyright" runat="server" />
</form>
</body>
</html>
