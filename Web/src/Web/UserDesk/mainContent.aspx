<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.UserDesk.mainContent" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
