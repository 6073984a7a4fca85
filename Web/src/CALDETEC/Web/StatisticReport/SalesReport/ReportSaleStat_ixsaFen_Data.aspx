<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportSaleStat_ixsaFen_Data_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.ReportSaleStat_ixsaFen_Data" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblTitle" runat="server" />
<asp:Label ID="lblDetail" runat="server" />
<asp:TextBox ID="txtPeriodID" style="display:none" runat="server" />
<asp:TextBox ID="txtStartDate" style="display:none" runat="server" />
<asp:TextBox ID="txtRegionID" style="display:none" runat="server" />
<asp:TextBox ID="txtEndDate" style="display:none" runat="server" />
<asp:ImageButton ID="ibtConcertToExcel" runat="server" AlternateText="导出" />
<asp:DataGrid ID="dgdReport" runat="server" />
<div id="DivSaleData" runat="server"></div>
<asp:DataGrid ID="dgdLastSaleTitle" runat="server" />
<asp:DataGrid ID="dgdLastSale" runat="server" />
<asp:DataGrid ID="dgdSaleTitle" runat="server" />
<asp:DataGrid ID="dgdTotalSaleTitle" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="Title" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<asp:DataGrid ID="dgdStorageTitle" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="Title" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<asp:DataGrid ID="dgdSale" runat="server" />
<asp:DataGrid ID="dgdTotalSale" runat="server" />
<asp:DataGrid ID="dgdStorage" runat="server" />
<asp:DataGrid ID="dgdCancelSaleTitle" runat="server" />
<asp:DataGrid ID="dgdCancelSale" runat="server" />
<asp:TextBox ID="txtBuildingID" style="display:none" runat="server" />
<asp:TextBox ID="txtProjectID" style="display:none" runat="server" />
</form>
</body>
</html>
