<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.UserDesk.MenuChildTop" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
