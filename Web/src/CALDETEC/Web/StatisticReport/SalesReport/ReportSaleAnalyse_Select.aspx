<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportSaleAnalyse_Select_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.ReportSaleAnalyse_Select" %>
<html>
<head><title></title><script src="../../Include/Common.js"></script></head>
<body>
<form runat="server">
<asp:Label ID="lblStartDate" runat="server" />
<asp:ImageButton ID="ibtGO" runat="server" AlternateText="查询" />
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:Label ID="lblCompany" runat="server" />
公司 <asp:DropDownList ID="ddlCompany" runat="server" AutoPostBack="true" />
<asp:Label ID="lblProject" runat="server" />
<asp:Label ID="Label1" runat="server" />
日期 <asp:DropDownList ID="ddlDate" runat="server" AutoPostBack="true"><asp:ListItem Value="日报">日报</asp:ListItem><asp:ListItem Value="周报">周报</asp:ListItem><asp:ListItem Value="月报">月报</asp:ListItem><asp:ListItem Value="季报">季报</asp:ListItem></asp:DropDownList>
<asp:Label ID="lblEndDate" runat="server" />
区域 <asp:DropDownList ID="ddlRegion" runat="server" />
<asp:Label ID="lblData" runat="server" />
</form>
</body>
</html>
