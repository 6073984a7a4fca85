<%@ Page Language="C#" AutoEventWireup="false" ClassName="GetParkingInformation_aspx" Inherits="Web.Sales.GetParkingInformation" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
