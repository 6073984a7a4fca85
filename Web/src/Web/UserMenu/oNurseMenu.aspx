<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.oNurseMenu" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
