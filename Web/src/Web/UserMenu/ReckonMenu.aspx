<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.ReckonMenu" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
