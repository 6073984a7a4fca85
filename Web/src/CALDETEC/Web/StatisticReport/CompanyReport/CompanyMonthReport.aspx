<%@ Page Language="C#" AutoEventWireup="false" ClassName="CompanyMonthReport_aspx" Inherits="CALDETEC.Web.StatisticReport.CompanyReport.CompanyMonthReport" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblStatPoint" runat="server" />
统计点 <asp:DropDownList ID="ddlStatPoint" runat="server"><asp:ListItem Value="3">临定</asp:ListItem><asp:ListItem Value="4">足定</asp:ListItem><asp:ListItem Value="7">签约</asp:ListItem></asp:DropDownList>
<asp:Label ID="lblStatContact" runat="server" />
开始日期 <asp:TextBox ID="txtdtBeginDate" runat="server" />
结束日期 <asp:TextBox ID="txtEndDate" runat="server" />
<asp:ImageButton ID="ibtGO" runat="server" AlternateText="查询" />
<asp:ImageButton ID="ibtConcertToExcel" runat="server" AlternateText="导出" />
<asp:TextBox ID="txtnType" style="display:none" runat="server" />
<asp:Label ID="lblStaticsDate" runat="server" />
<asp:RangeValidator ID="Rangevalidator1" runat="server" ControlToValidate="txtdtBeginDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="开始日期不是有效的日期！" />
<asp:RangeValidator ID="Rangevalidator2" runat="server" ControlToValidate="txtEndDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="结束日期不是有效的日期！" />
<asp:ValidationSummary ID="Validationsummary1" runat="server" />
<asp:Label ID="lblCompanyMonthReportTitle" runat="server" />
<asp:DataGrid ID="dgdCompanyMonthRpt" runat="server"><Columns><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn /></Columns></asp:DataGrid>
<asp:Label ID="lblCompanyName" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<div id="DivSaleData" runat="server"></div>
</form>
</body>
</html>
