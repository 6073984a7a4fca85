<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportMortagageStat_SolbeVio_Data_aspx" Inherits="CALDETEC.Web.StatisticReport.FinaancesReport.ReportMortagageStat_SolbeVio_Data" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblTitle" runat="server" />
<asp:ImageButton ID="ibtConcertToExcel" runat="server" AlternateText="导出" />
<asp:Label ID="lblDetail" runat="server" />
<asp:TextBox ID="txtPeriodID" style="display:none" runat="server" />
<asp:TextBox ID="txtStartDate" style="display:none" runat="server" />
<asp:TextBox ID="txtRegionID" style="display:none" runat="server" />
<asp:TextBox ID="txtEndDate" style="display:none" runat="server" />
<asp:TextBox ID="txtProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtBuildingID" style="display:none" runat="server" />
<asp:Label ID="lblShow" runat="server" />
<div id="DivSaleData" runat="server"></div>
</form>
</body>
</html>
