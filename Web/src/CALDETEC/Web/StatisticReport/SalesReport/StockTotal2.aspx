<%@ Page Language="C#" AutoEventWireup="false" ClassName="StockTotal2_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.StockTotal2" %>
<html>
<head><title></title></head>
<body>
<form id="SalesTotalReport" runat="server">
<asp:Label ID="Label4" runat="server" />
<asp:Label ID="Label5" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:Label ID="Label8" runat="server" />
<asp:Label ID="Label9" runat="server" />
<asp:Label ID="Label10" runat="server" />
<asp:Label ID="Label11" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="Label7" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
区域 <asp:DropDownList ID="ddlAreaID" runat="server" AutoPostBack="true" />
楼栋 <asp:DropDownList ID="ddlBuildID" runat="server" />
期数 <asp:DropDownList ID="ddlPeriodID" runat="server" />
统计点 <asp:DropDownList ID="ddlSalesPointID" runat="server" />
套内面积从 <asp:TextBox ID="txtBeginUseArea" runat="server" Text="0" />
套内面积到 <asp:TextBox ID="txtEndUseArea" runat="server" Text="0" />
建筑面积从 <asp:TextBox ID="txtBeginBuildArea" runat="server" Text="0" />
建筑面积到 <asp:TextBox ID="txtEndBuildArea" runat="server" Text="0" />
<asp:ImageButton ID="ibtQuery" runat="server" AlternateText="查询" />
<asp:TextBox ID="txtID" style="display:none" runat="server" />
<asp:DataGrid ID="dgdSalesReport" runat="server" />
<asp:ImageButton ID="ibtOutExecl" runat="server" AlternateText="导出" />
<div id="DivSaleData" runat="server"></div>
</form>
</body>
</html>
