<%@ Page Language="C#" AutoEventWireup="false" ClassName="FirstPeriodReport_aspx" Inherits="CALDETEC.Web.StatisticReport.CustomerReport.FirstPeriodReport" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCReportSelect.ascx" TagName="UCReportSelect" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblStaticsDate" runat="server" />
<asp:Label ID="lblReportTitle" runat="server" />
<asp:Label ID="lblReportName" runat="server" />
<div id="DivSaleData" runat="server"></div>
<asp:DataGrid ID="dgdReport" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nContractID" /><asp:BoundColumn DataField="sHouseName" /><asp:BoundColumn DataField="sCustomerName" /><asp:BoundColumn DataField="dlBuildArea" /><asp:BoundColumn DataField="dlSaleUnitPrice" /><asp:BoundColumn DataField="dlTotalPrices" /><asp:BoundColumn DataField="dlDiscount" /><asp:BoundColumn DataField="dlSaleTotalPrices" /><asp:BoundColumn DataField="dlFirstMoney" /><asp:BoundColumn DataField="dlMoneyPayed" /><asp:BoundColumn DataField="dlMoneyPayLeft" /><asp:BoundColumn DataField="dtContractTime" /><asp:BoundColumn DataField="dlDiscount" /><asp:BoundColumn DataField="sPaymentMethod" /></Columns></asp:DataGrid>
<uc1:UCReportSelect ID="myUCReportSelect" runat="server" />
</form>
</body>
</html>
