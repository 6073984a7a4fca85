<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.UserDesk.MenuChild" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
