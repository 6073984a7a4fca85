<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.Msg" %>
<html>
<head id="Head1" runat="server"></head>
<body>
<form id="Form1" runat="server">
</form>
</body>
</html>
