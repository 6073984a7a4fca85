<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Customer.BuySecc" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
</form>
</body>
</html>
