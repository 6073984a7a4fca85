<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Sales.GetParkingInformation" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
