<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.oDispMenu" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
