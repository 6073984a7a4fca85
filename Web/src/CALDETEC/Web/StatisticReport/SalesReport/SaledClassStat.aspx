<%@ Page Language="C#" AutoEventWireup="false" ClassName="SaledClassStat_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.SaledClassStat" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<div id="DivSale" runat="server"></div>
</form>
</body>
</html>
