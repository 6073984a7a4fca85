<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.UserDesk.Left" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
