<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportCustomerAnalyse_aspx" Inherits="CALDETEC.Web.StatisticReport.CustomerReport.ReportCustomerAnalyse" %>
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
<asp:TextBox ID="txtEventType" style="display:none" runat="server" />
<asp:TextBox ID="txtEndDate" style="display:none" runat="server" />
<asp:TextBox ID="txtProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtStatName" style="display:none" runat="server" />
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
