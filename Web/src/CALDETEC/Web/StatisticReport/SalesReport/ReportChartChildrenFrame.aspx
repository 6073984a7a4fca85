<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportChartChildrenFrame_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.ReportChartChildrenFrame" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
