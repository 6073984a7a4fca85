<%@ Page Language="C#" AutoEventWireup="false" ClassName="SalesTotalReport_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.SalesTotalReport" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
期数 <asp:DropDownList ID="ddlPeriodID" runat="server" />
项目 <asp:DropDownList ID="ddlProjectID" runat="server" AutoPostBack="true" />
户型 <asp:DropDownList ID="ddlHouseTypeID" runat="server"><asp:ListItem Value="-1">所有</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="txtCompanyID" style="display:none" runat="server" />
<asp:DataGrid ID="dgdSalesReport" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="sRegionName" /><asp:BoundColumn DataField="nSaleCount" /><asp:BoundColumn DataField="dlSaleAmount" /><asp:BoundColumn DataField="dlSaleArea" /><asp:BoundColumn /><asp:BoundColumn /><asp:BoundColumn DataField="nHouseCount" /><asp:BoundColumn DataField="dlBuildArea" /><asp:BoundColumn DataField="dlTotalPrices" /><asp:BoundColumn /></Columns></asp:DataGrid>
<asp:Label ID="lblTital" runat="server" />
<asp:TextBox ID="txtTotalType" style="display:none" runat="server" />
<asp:Image ID="Image5" runat="server" />
<asp:ImageButton ID="btnPage1" runat="server" AlternateText="第一栏" />
<asp:Panel ID="PanPage11" runat="server" />
<asp:Panel ID="PanPage1" runat="server" />
<asp:Image ID="Image1" runat="server" />
<asp:ImageButton ID="btnPage2" runat="server" AlternateText="第二栏" />
<asp:Panel ID="PanPage21" runat="server" />
<asp:Label ID="lblDaySale" runat="server" />
<asp:Label ID="lblDaySincerSale" runat="server" />
<asp:Panel ID="PanPage2" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:ImageButton ID="btnPage3" runat="server" AlternateText="第三栏" />
<asp:Panel ID="PanPage31" runat="server" />
<asp:Label ID="lblSaleTotalAnaly" runat="server" />
<asp:Label ID="lblSinereSaleTotal" runat="server" />
<asp:Panel ID="PanPage3" runat="server" />
<asp:Image ID="Image3" runat="server" />
<asp:ImageButton ID="btnPage4" runat="server" AlternateText="第四栏" />
<asp:Panel ID="PanPage41" runat="server" />
<asp:Panel ID="PanPage4" runat="server" />
<asp:Label ID="lblSaleRate" runat="server" />
<asp:Label ID="lblAveragePrice" runat="server" />
统计点 <asp:DropDownList ID="ddlSalesPointID" runat="server" />
<asp:ImageButton ID="ibtQuery" runat="server" AlternateText="查询" />
汇总方式 <asp:DropDownList ID="ddlTotalType" runat="server"><asp:ListItem Value="1">区域</asp:ListItem><asp:ListItem Value="2">楼栋</asp:ListItem><asp:ListItem Value="3">户型</asp:ListItem></asp:DropDownList>
开始日期 <asp:TextBox ID="txtStartDate" runat="server" />
结束日期 <asp:TextBox ID="txtEndDate" runat="server" />
公司 <asp:DropDownList ID="ddlCompany" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
