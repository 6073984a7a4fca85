<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.iNurseMenu" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
