<%@ Page Language="C#" AutoEventWireup="false" ClassName="HouseParkingActiveX_aspx" Inherits="SaleWeb.Sales.FlowControl.HouseParkingActiveX" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
