<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportMortagageStat_Data_aspx" Inherits="CALDETEC.Web.StatisticReport.FinaancesReport.ReportMortagageStat_Data" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblTitle" runat="server" />
<asp:ImageButton ID="ibtConcertToExcel" runat="server" AlternateText="导出" />
<asp:Label ID="lblDetail" runat="server" />
<asp:DataGrid ID="dgdReport" runat="server" />
<asp:TextBox ID="txtBuildingID" style="display:none" runat="server" />
<asp:TextBox ID="txtStartDate" style="display:none" runat="server" />
<asp:TextBox ID="txtRegionID" style="display:none" runat="server" />
<asp:TextBox ID="txtEndDate" style="display:none" runat="server" />
<asp:TextBox ID="txtProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtType" style="display:none" runat="server" />
<asp:TextBox ID="txtCustomerName" style="display:none" runat="server" />
<div id="DivSaleData" runat="server"></div>
</form>
</body>
</html>
