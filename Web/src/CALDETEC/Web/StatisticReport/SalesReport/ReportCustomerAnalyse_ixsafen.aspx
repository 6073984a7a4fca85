<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportCustomerAnalyse_ixsafen_aspx" Inherits="CALDETEC.Web.StatisticReport.CustomerReport.ReportCustomerAnalyse_ixsafen" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblTitle" runat="server" />
<asp:ImageButton ID="ibtConcertToExcel" runat="server" AlternateText="导出" />
<asp:Label ID="lblDetail" runat="server" />
<asp:TextBox ID="txtType" style="display:none" runat="server" />
<asp:TextBox ID="txtStartDate" style="display:none" runat="server" />
<asp:TextBox ID="txtEventType" style="display:none" runat="server" />
<asp:TextBox ID="txtEndDate" style="display:none" runat="server" />
<asp:TextBox ID="txtProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtStatName" style="display:none" runat="server" />
<asp:Label ID="lbldgd" runat="server" />
<div id="DivSaleData" runat="server"></div>
</form>
</body>
</html>
