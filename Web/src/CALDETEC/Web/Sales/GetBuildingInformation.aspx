<%@ Page Language="C#" AutoEventWireup="false" ClassName="GetBuildingInformation_aspx" Inherits="Web.Sales.GetBuildingInformation" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
