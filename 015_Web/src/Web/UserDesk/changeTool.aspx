<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.UserDesk.changeTool" %>
<html>
<head><title></title></head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
