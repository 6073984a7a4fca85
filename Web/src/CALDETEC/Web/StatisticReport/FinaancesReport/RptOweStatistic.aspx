<%@ Page Language="C#" AutoEventWireup="false" ClassName="RptOweStatistic_aspx" Inherits="Sales.StatisticReport.FinaancesReport.RptOweStatistic" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblReportTitle" runat="server" />
<asp:Label ID="lblReportName" runat="server" />
<asp:Label ID="lblStaticsDate" runat="server" />
<asp:DataGrid ID="dgdReport" runat="server" />
<div id="DivSaleData" runat="server"></div>
<asp:ImageButton ID="ibtConcertToExcel" runat="server" AlternateText="导出" />
<asp:Label ID="Label4" runat="server" />
结束日期 <asp:TextBox ID="txtEndDate" runat="server" />
<asp:Label ID="Label1" runat="server" />
开始日期 <asp:TextBox ID="txtStartDate" runat="server" />
公司 <asp:DropDownList ID="ddlCompany" runat="server" AutoPostBack="true" />
<asp:Label ID="Label2" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:Label ID="Label3" runat="server" />
区域 <asp:DropDownList ID="ddlRegion" runat="server" AutoPostBack="true" />
<asp:Label ID="Label5" runat="server" />
楼栋 <asp:DropDownList ID="ddlBuilding" runat="server" />
<asp:Label ID="Label6" runat="server" />
期数 <asp:DropDownList ID="ddlPeriod" runat="server" />
<asp:Label ID="lblProduct" runat="server" />
产品 <asp:DropDownList ID="ddlProduct" runat="server" />
<asp:ImageButton ID="ibtGO" runat="server" AlternateText="查询" />
</form>
</body>
</html>
