<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportSaleJob_Data_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.ReportSaleJob_Data" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblTitle" runat="server" />
<asp:ImageButton ID="ibtConcertToExcel" runat="server" AlternateText="导出" />
<asp:Label ID="lblDetail" runat="server" />
<asp:Label ID="lbldgd" runat="server" />
<asp:TextBox ID="txtType" style="display:none" runat="server" />
<asp:TextBox ID="txtStartDate" style="display:none" runat="server" />
<asp:TextBox ID="txtEndDate" style="display:none" runat="server" />
<asp:TextBox ID="txtProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtStatName" style="display:none" runat="server" />
<div id="DivSaleData" runat="server"></div>
<asp:TextBox ID="txtStatPoint" style="display:none" runat="server" />
</form>
</body>
</html>
