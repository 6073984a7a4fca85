<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.UserDesk.status" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
