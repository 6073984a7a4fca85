<%@ Page Language="C#" AutoEventWireup="false" Inherits="SaleWeb.Sales.FlowControl.HouseParkingActiveX" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
