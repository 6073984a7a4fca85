<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportSale_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.ReportSaleAnalyse" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblTitle" runat="server" />
<asp:ImageButton ID="ibtConcertToExcel" runat="server" AlternateText="导出" />
<asp:Label ID="lblDetail" runat="server" />
<asp:TextBox ID="txtType" runat="server" />
<asp:TextBox ID="txtStartDate" runat="server" />
<asp:TextBox ID="txtEventType" runat="server" />
<asp:TextBox ID="txtEndDate" runat="server" />
<asp:TextBox ID="txtProjectID" runat="server" />
<asp:TextBox ID="txtStatName" runat="server" />
<asp:Label ID="lbldgd" runat="server" />
<div id="DivSaleData" runat="server"></div>
</form>
</body>
</html>
