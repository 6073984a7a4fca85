<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SalesControl.SaleControlActiveX" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
