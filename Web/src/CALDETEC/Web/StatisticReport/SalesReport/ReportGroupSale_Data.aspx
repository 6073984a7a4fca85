<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportGroupSale_Data_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.ReportGroupSale_Data" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblTitle" runat="server" />
<asp:ImageButton ID="ibtConcertToExcel" runat="server" AlternateText="导出" />
<asp:Label ID="lblDetail" runat="server" />
<asp:DataGrid ID="dgdReportTitle" runat="server" />
<asp:DataGrid ID="dgdReport" runat="server" />
<asp:TextBox ID="txtStartDate" style="display:none" runat="server" />
<asp:TextBox ID="txtEndDate" style="display:none" runat="server" />
<asp:TextBox ID="txtProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtType" style="display:none" runat="server" />
<asp:TextBox ID="txtHistoryUrl" style="display:none" runat="server" />
<div id="DivSaleData" runat="server"></div>
</form>
</body>
</html>
