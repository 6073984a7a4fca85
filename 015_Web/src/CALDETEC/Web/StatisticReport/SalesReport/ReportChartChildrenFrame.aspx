<%@ Page Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.StatisticReport.SalesReport.ReportChartChildrenFrame" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
