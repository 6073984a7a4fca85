<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.UserDesk.mainTabPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
