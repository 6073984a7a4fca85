<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomerpPiorityStat_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.CustomerpPiorityStat" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<div id="DivSale" runat="server"></div>
</form>
</body>
</html>
