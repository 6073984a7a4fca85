<%@ Page Language="C#" AutoEventWireup="false" ClassName="SalesStaticDailyReport_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.SalesStaticDailyReport" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblProject" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:Label ID="lblStatContact" runat="server" />
<asp:ImageButton ID="ibtConcertToExcel" runat="server" AlternateText="导出" />
<asp:Label ID="lblSalesdailyReportTitle" runat="server" />
<asp:TextBox ID="txtnStatDatetimeType" style="display:none" runat="server" />
<asp:Label ID="lblProjectName" runat="server" />
<asp:Label ID="lblStaticsDate" runat="server" />
<asp:ValidationSummary ID="vdsSaleStat" runat="server" />
<asp:RangeValidator ID="rgvDate" runat="server" Visible="false" />
区域 <asp:DropDownList ID="ddlRegion" runat="server" AutoPostBack="true" />
<asp:Label ID="lblRegion" runat="server" />
楼栋 <asp:DropDownList ID="ddlBuilding" runat="server" />
<asp:Label ID="lblBuilding" runat="server" />
期数 <asp:DropDownList ID="ddlPeriod" runat="server" />
<asp:Label ID="lblPeriod" runat="server" />
统计点 <asp:DropDownList ID="ddlStatPoint" runat="server" />
<asp:Label ID="lblStatPoint" runat="server" />
<asp:DataGrid ID="dgdSalesDailyRpt" runat="server" />
<asp:DataGrid ID="dgdSalesChangeRpt" runat="server" />
<asp:DataGrid ID="dgdContract" runat="server" />
<asp:DataGrid ID="dgdCanceHouse" runat="server" />
<asp:DataGrid ID="dgdSalesAccount" runat="server" />
开始日期 <asp:TextBox ID="txtdtBeginDate" runat="server" />
<asp:ImageButton ID="ibtGO" runat="server" AlternateText="查询" />
结束日期 <asp:TextBox ID="txtEndDate" runat="server" />
<div id="DivSaleData" runat="server"></div>
</form>
</body>
</html>
