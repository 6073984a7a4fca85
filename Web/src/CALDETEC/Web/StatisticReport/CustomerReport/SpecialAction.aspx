<%@ Page Language="C#" AutoEventWireup="false" ClassName="SpecialAction_aspx" Inherits="Sales.StatisticReport.SpecialAction" %>
<html>
<head><title></title></head>
<body>
<form id="SalesReportMain" runat="server">
<asp:Table ID="tblCustomReport" runat="server" />
<div id="DivSaleData" runat="server"></div>
</form>
</body>
</html>
