<%@ Page Language="C#" AutoEventWireup="false" ClassName="ParkingActiveX_aspx" Inherits="Web.Sales.ParkingActiveX" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
