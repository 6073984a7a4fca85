<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportSaleForCompany_Data_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.ReportSaleForCompany_Data" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblTitle" runat="server" />
<asp:ImageButton ID="ibtConcertToExcel" runat="server" AlternateText="导出" />
<asp:Label ID="lblDetail" runat="server" />
<asp:DataGrid ID="dgdReport" runat="server" />
<asp:TextBox ID="txtStartDate" style="display:none" runat="server" />
<asp:TextBox ID="txtEndDate" style="display:none" runat="server" />
<asp:TextBox ID="txtProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtStatLevel" style="display:none" runat="server" />
<asp:TextBox ID="txtReportLevel" style="display:none" runat="server" />
<asp:Image ID="Image1" runat="server" />
<asp:Label ID="lblFirst" runat="server" />
<asp:Panel ID="PanPage2" runat="server" />
<asp:ImageButton ID="ibtHistoryback" runat="server" AlternateText="返回" />
<asp:TextBox ID="txtHistoryUrl" style="display:none" runat="server" />
<div id="DivSaleData" runat="server"></div>
</form>
</body>
</html>
