<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportMoneyToReceive_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.ReportMoneyToReceive" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
