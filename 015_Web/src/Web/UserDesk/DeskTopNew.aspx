<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.UserDesk.DeskTopNew" %>
<html>
<head id="Head2" runat="server"></head>
<body>
<form runat="server">
</form>
</body>
</html>
