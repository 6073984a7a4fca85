<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportMortagageStat_SolbeVio_Data_aspx" Inherits="CALDETEC.Web.StatisticReport.FinaancesReport.ReportMortagageStat_SolbeVio_Data" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblTitle" runat="server" />
<asp:ImageButton ID="ibtConcertToExcel" runat="server" AlternateText="导出" />
<asp:Label ID="lblDetail" runat="server" />
<asp:TextBox ID="txtPeriodID" runat="server" />
<asp:TextBox ID="txtStartDate" runat="server" />
<asp:TextBox ID="txtRegionID" runat="server" />
<asp:TextBox ID="txtEndDate" runat="server" />
<asp:TextBox ID="txtProjectID" runat="server" />
<asp:TextBox ID="txtBuildingID" runat="server" />
<asp:Label ID="lblShow" runat="server" />
<div id="DivSaleData" runat="server"></div>
</form>
</body>
</html>
