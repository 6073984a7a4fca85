<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.UserDesk.statusmsg" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
