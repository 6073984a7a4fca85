<%@ Page Language="C#" AutoEventWireup="false" ClassName="SalesDailyReport_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesDailyReport" %>
<html>
<head><title></title><script src="../../Include/Common.js"></script></head>
<body>
<form runat="server">
<asp:Label ID="lblProject" runat="server" />
<asp:Label ID="lblProjectName" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" />
<asp:Label ID="lblSalesdailyReportTitle" runat="server" />
<asp:Label ID="lblStaticsDate" runat="server" />
<asp:Label ID="lblStatContact" runat="server" />
统计日期 <asp:TextBox ID="txtdlStatContact" runat="server" />
<asp:ImageButton ID="ibtGO" runat="server" AlternateText="查询" />
<asp:ImageButton ID="ibtConcertToExcel" runat="server" AlternateText="导出" />
<asp:DataGrid ID="dgdSale" runat="server" />
<asp:Label ID="lblnCurrentTelNumber" runat="server" />
<asp:Label ID="lblnAccumulativeTelNumber" runat="server" />
<asp:Label ID="lblnCurrentVisitNumber" runat="server" />
<asp:Label ID="lblnAccumulativeVisitNumber" runat="server" />
<asp:Label ID="lblnNotTempOrderStorageNumber" runat="server" />
<asp:Label ID="lblnInTempOrderStorageNumber" runat="server" />
<asp:Label ID="lblnInOrderStorageNumber" runat="server" />
<asp:Label ID="lblnRegisterCustomerNumber" runat="server" />
<asp:Label ID="lblnNotTempOrderStorageArea" runat="server" />
<asp:Label ID="lblnInTempOrderStorageArea" runat="server" />
<asp:Label ID="lblnInOrderStorageArea" runat="server" />
<asp:Label ID="lblnSignCustomerNumber" runat="server" />
<asp:Label ID="lblStatType" runat="server" />
<asp:TextBox ID="txtnStatDatetimeType" style="display:none" runat="server" />
<asp:RangeValidator ID="rgvDate" runat="server" ControlToValidate="txtdlStatContact" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="统计日期不是有效的日期！" />
<asp:ValidationSummary ID="vdsSaleStat" runat="server" />
<asp:Panel ID="PanPage1" runat="server" />
<asp:Image ID="Image5" runat="server" />
<asp:ImageButton ID="btnPage1" runat="server" AlternateText="第一栏" />
<asp:Panel ID="PanPage11" runat="server" />
<asp:Image ID="Image1" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:Image ID="Image3" runat="server" />
<asp:Label ID="lblDaySale" runat="server" />
<asp:Label ID="lblDaySincerSale" runat="server" />
<asp:Label ID="lblSaleTotalAnaly" runat="server" />
<asp:Label ID="lblSinereSaleTotal" runat="server" />
<asp:Label ID="lblNotTempOrderStorageNumber" runat="server" />
<asp:Label ID="lblInTempOrderStorageNumber" runat="server" />
<asp:Label ID="lblInOrderStorageNumber" runat="server" />
<asp:ImageButton ID="btnPage2" runat="server" AlternateText="第二栏" />
<asp:ImageButton ID="btnPage3" runat="server" AlternateText="第三栏" />
<asp:ImageButton ID="btnPage4" runat="server" AlternateText="第四栏" />
<asp:Panel ID="PanPage2" runat="server" />
<asp:Panel ID="PanPage31" runat="server" />
<asp:Panel ID="PanPage3" runat="server" />
<asp:Panel ID="PanPage41" runat="server" />
<asp:Panel ID="PanPage4" runat="server" />
<asp:Panel ID="PanPage21" runat="server" />
<asp:ImageButton ID="PleaseConsult" runat="server" AlternateText="请查阅" />
<asp:HyperLink ID="HyperLink13" runat="server" />
<asp:HyperLink ID="HyperLink14" runat="server" />
<table id="TableMenu" runat="server"></table>
<asp:HyperLink ID="hplRPTSalesDetail" runat="server" Text="销售明细表" />
<asp:HyperLink ID="hplRPTBackAndChangeHouseItem" runat="server" Text="退房换房明细表" />
<asp:HyperLink ID="hplRPTHouseChanges" runat="server" Text="换房明细表" />
<asp:HyperLink ID="hplRPTContractsItem" runat="server" Text="已售部分明细表" />
<asp:HyperLink ID="hplSalesTotalReport" runat="server" Text="可售分类统计表" />
<div id="DivSaleData" runat="server"></div>
</form>
</body>
</html>
