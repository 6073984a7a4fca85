<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportSale_Data_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.ReportSale_Data" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="ibtConcertToExcel" runat="server" AlternateText="导出" />
<asp:Label ID="lbltable" runat="server" />
<asp:TextBox ID="txtProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtEndDate" style="display:none" runat="server" />
<asp:TextBox ID="txtStartDate" style="display:none" runat="server" />
<div id="DivSaleData" runat="server"></div>
<asp:Table ID="tbl1" runat="server" />
<asp:DataGrid ID="dgdReport" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="Name" /><asp:BoundColumn DataField="Number" /><asp:BoundColumn DataField="Total" HeaderText="累计" /><asp:BoundColumn DataField="Area" /><asp:BoundColumn DataField="Amount" /></Columns></asp:DataGrid>
<asp:Label ID="lblTitle" runat="server" />
<asp:TextBox ID="txtType" style="display:none" runat="server" />
<asp:TextBox ID="txtStatName" style="display:none" runat="server" />
<asp:DataGrid ID="dgdSaleInstance" runat="server" />
<asp:DataGrid ID="dgdBuilding" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="BuildingName" HeaderText="楼栋" /><asp:BoundColumn DataField="DetrusiveHouseNumber" HeaderText="推出套数" /><asp:BoundColumn DataField="SaleNumber" /><asp:BoundColumn DataField="SaleTotal" HeaderText="累计售（套）" /><asp:BoundColumn DataField="SignContractArea" HeaderText="签约面积" /><asp:BoundColumn DataField="SignContractAmount" HeaderText="签约金额" /><asp:BoundColumn DataField="Storage" HeaderText="库存（套）" /></Columns></asp:DataGrid>
<asp:DataGrid ID="dgdSaleAmount" runat="server" />
<asp:DataGrid ID="dgdSaleTotalStat" runat="server" />
<asp:Label ID="lblDetail" runat="server" />
</form>
</body>
</html>
