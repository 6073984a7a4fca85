<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportCustomerAnalyse_aspx" Inherits="CALDETEC.Web.StatisticReport.CustomerReport.ReportCustomerAnalyse" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblTitle" runat="server" />
<asp:ImageButton ID="ibtConcertToExcel" runat="server" AlternateText="导出" />
<asp:Label ID="lblDetail" runat="server" />
<asp:Label ID="lbldgd" runat="server" />
<asp:TextBox ID="txtType" runat="server" />
<asp:TextBox ID="txtStartDate" runat="server" />
<asp:TextBox ID="txtEventType" runat="server" />
<asp:TextBox ID="txtEndDate" runat="server" />
<asp:TextBox ID="txtProjectID" runat="server" />
<asp:TextBox ID="txtStatName" runat="server" />
<asp:DataGrid ID="dgdReport" runat="server" />
<asp:DataGrid ID="dgdInfoCome" runat="server" />
<asp:Image ID="Image1" runat="server" />
<asp:Label ID="lblFirst" runat="server" />
<asp:Label ID="lblSecond" runat="server" />
<asp:Panel ID="PanPage2" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:Label ID="lblThird" runat="server" />
<asp:Panel ID="PanPage3" runat="server" />
<table id="tableStatForDay" runat="server"></table>
<div id="DivSaleData" runat="server"></div>
</form>
</body>
</html>
