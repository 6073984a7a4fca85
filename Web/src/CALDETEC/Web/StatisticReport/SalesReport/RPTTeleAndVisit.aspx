<%@ Page Language="C#" AutoEventWireup="false" ClassName="RPTTeleAndVisit_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.RPTTeleAndVisit" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label9" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:Label ID="Label5" runat="server" />
年份 <asp:DropDownList ID="ddlYear" runat="server" AutoPostBack="true" />
月份 <asp:DropDownList ID="ddlMonth" runat="server" />
<asp:ImageButton ID="ibtGO" runat="server" AlternateText="查询" />
<asp:ImageButton ID="ibtConcertToExcel" runat="server" AlternateText="导出" />
<asp:Label ID="lblRptName" runat="server" />
<asp:Label ID="lblProjectName" runat="server" />
<asp:Label ID="lblStaticsDate" runat="server" />
<asp:DataGrid ID="dgdSale" runat="server"><Columns><asp:BoundColumn /></Columns></asp:DataGrid>
<div id="DivSaleData" runat="server"></div>
</form>
</body>
</html>
