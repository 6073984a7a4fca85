<%@ Page Language="C#" AutoEventWireup="false" ClassName="RPTProjectStat_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.RPTProjectStat" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="ibtQuery" runat="server" AlternateText="查询" />
<asp:Image ID="Image5" runat="server" />
<asp:ImageButton ID="btnPage1" runat="server" AlternateText="第一栏" />
<asp:Panel ID="PanPage11" runat="server" />
<asp:DataGrid ID="dgdSalesReport" runat="server" />
<asp:Panel ID="PanPage1" runat="server" />
<asp:Image ID="Image1" runat="server" />
<asp:ImageButton ID="btnPage2" runat="server" AlternateText="客户成交率趋势" />
<asp:Panel ID="PanPage21" runat="server" />
<asp:Label ID="lblDaySale" runat="server" />
<asp:Label ID="lblDaySincerSale" runat="server" />
<asp:Panel ID="PanPage2" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:ImageButton ID="btnPage3" runat="server" AlternateText="客户数量走势" />
<asp:Panel ID="PanPage31" runat="server" />
<asp:Label ID="lblSaleTotalAnaly" runat="server" />
<asp:Label ID="lblSinereSaleTotal" runat="server" />
<asp:Panel ID="PanPage3" runat="server" />
<asp:Image ID="Image3" runat="server" />
<asp:ImageButton ID="btnPage4" runat="server" AlternateText="销售比较分析" />
<asp:Panel ID="PanPage41" runat="server" />
<asp:Label ID="lblSaleRate" runat="server" />
<asp:Label ID="lblAveragePrice" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
年份 <asp:DropDownList ID="ddlYear" runat="server" AutoPostBack="true" />
月份 <asp:DropDownList ID="ddlMonth" runat="server" />
结束年份 <asp:DropDownList ID="ddlYearEnd" runat="server" AutoPostBack="true" />
结束月份 <asp:DropDownList ID="ddlMonthEnd" runat="server" />
<asp:ImageButton ID="ibtConcertToExcel" runat="server" AlternateText="导出" />
统计点 <asp:DropDownList ID="ddlSalesPointID" runat="server" />
<asp:Label ID="lblTital" runat="server" />
<asp:Label ID="lblProject" runat="server" />
<asp:Label ID="lblTotalCount" runat="server" />
<asp:Label ID="lblTotalArea" runat="server" />
<asp:Label ID="lblStaticsDate" runat="server" />
<asp:Panel ID="PanPage4" runat="server" />
</form>
</body>
</html>
