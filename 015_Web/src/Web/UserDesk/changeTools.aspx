<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.UserDesk.changeTools" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
