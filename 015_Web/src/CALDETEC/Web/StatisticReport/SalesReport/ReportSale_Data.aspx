<%@ Page Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.StatisticReport.SalesReport.ReportSale_Data" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="ibtConcertToExcel" runat="server" />
<asp:Label ID="lbltable" runat="server" />
<asp:TextBox ID="txtProjectID" runat="server" />
<asp:TextBox ID="txtEndDate" runat="server" />
<asp:TextBox ID="txtStartDate" runat="server" />
<div id="DivSaleData" runat="server"></div>
<asp:Table ID="tbl1" runat="server" />
<asp:DataGrid ID="dgdReport" runat="server"><Columns><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /></Columns></asp:DataGrid>
<asp:Label ID="lblTitle" runat="server" />
<asp:TextBox ID="txtType" runat="server" />
<asp:TextBox ID="txtStatName" runat="server" />
<asp:DataGrid ID="dgdSaleInstance" runat="server" />
<asp:DataGrid ID="dgdBuilding" runat="server"><Columns><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /></Columns></asp:DataGrid>
<asp:DataGrid ID="dgdSaleAmount" runat="server" />
<asp:DataGrid ID="dgdSaleTotalStat" runat="server" />
<asp:Label ID="lblDetail" runat="server" />
</form>
</body>
</html>
