<%@ Page Language="C#" AutoEventWireup="false" ClassName="FinanceReportMain_aspx" Inherits="CALDETEC.Web.StatisticReport.FinaancesReport.FinanceReportMain" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Table ID="tblCustomReport" runat="server" />
<div id="DivSaleData" runat="server"></div>
</form>
</body>
</html>
