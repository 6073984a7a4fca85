<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportMortagageStat_Data_aspx" Inherits="CALDETEC.Web.StatisticReport.FinaancesReport.ReportMortagageStat_Data" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblTitle" runat="server" />
<asp:ImageButton ID="ibtConcertToExcel" runat="server" AlternateText="导出" />
<asp:Label ID="lblDetail" runat="server" />
<asp:DataGrid ID="dgdReport" runat="server" />
<asp:TextBox ID="txtBuildingID" runat="server" />
<asp:TextBox ID="txtStartDate" runat="server" />
<asp:TextBox ID="txtRegionID" runat="server" />
<asp:TextBox ID="txtEndDate" runat="server" />
<asp:TextBox ID="txtProjectID" runat="server" />
<asp:TextBox ID="txtType" runat="server" />
<asp:TextBox ID="txtCustomerName" runat="server" />
<div id="DivSaleData" runat="server"></div>
</form>
</body>
</html>
