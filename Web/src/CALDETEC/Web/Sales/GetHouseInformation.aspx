<%@ Page Language="C#" AutoEventWireup="false" ClassName="GetHouseInformation_aspx" Inherits="Sales_web.Sales.GetHouseInformation" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
