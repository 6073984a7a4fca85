<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.customer.CustomerPage" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
</form>
</body>
</html>
