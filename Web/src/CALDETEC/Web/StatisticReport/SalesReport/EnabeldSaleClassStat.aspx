<%@ Page Language="C#" AutoEventWireup="false" ClassName="EnabeldSaleClassStat_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.EnabeldSaleClassStat" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<div id="DivSale" runat="server"></div>
</form>
</body>
</html>
