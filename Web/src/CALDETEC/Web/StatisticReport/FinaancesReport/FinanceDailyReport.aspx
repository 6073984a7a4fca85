<%@ Page Language="C#" AutoEventWireup="false" ClassName="FinanceDailyReport_aspx" Inherits="CALDETEC.Web.StatisticReport.FinaancesReport.FinanceDailyReport" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblProject" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:Label ID="lblStatContact" runat="server" />
<asp:ImageButton ID="ibtGO" runat="server" AlternateText="查询" />
<asp:ImageButton ID="ibtConcertToExcel" runat="server" AlternateText="导出" />
<asp:RangeValidator ID="rgvDate" runat="server" Visible="false" />
<asp:ValidationSummary ID="vdsSaleStat" runat="server" />
<asp:Label ID="lblSalesdailyReportTitle" runat="server" />
<asp:TextBox ID="txtnStatDatetimeType" style="display:none" runat="server" />
<asp:Label ID="lblProjectName" runat="server" />
<asp:Label ID="lblStaticsDate" runat="server" />
<asp:Label ID="lblRegion" runat="server" />
区域 <asp:DropDownList ID="ddlRegion" runat="server" AutoPostBack="true" />
<asp:Label ID="lblBuilding" runat="server" />
楼栋 <asp:DropDownList ID="ddlBuilding" runat="server" />
<asp:Label ID="lblPeriod" runat="server" />
期数 <asp:DropDownList ID="ddlPeriod" runat="server" />
<asp:Label ID="lblStatPoint" runat="server" />
统计点 <asp:DropDownList ID="ddlStatPoint" runat="server" />
开始日期 <asp:TextBox ID="txtdtBeginDate" runat="server" />
<asp:TextBox ID="txtnType" style="display:none" runat="server" />
<asp:DataGrid ID="dgdFinanceDailyRpt" runat="server" />
<div id="DivSaleData" runat="server"></div>
结束日期 <asp:TextBox ID="txtEndDate" runat="server" />
<asp:ValidationSummary ID="Validationsummary1" runat="server" />
<asp:RangeValidator ID="Rangevalidator1" runat="server" ControlToValidate="txtdtBeginDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="开始日期不是有效的日期！" />
<asp:RangeValidator ID="Rangevalidator2" runat="server" ControlToValidate="txtEndDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="结束日期不是有效的日期！" />
</form>
</body>
</html>
