<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.AUTHORMenu1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
