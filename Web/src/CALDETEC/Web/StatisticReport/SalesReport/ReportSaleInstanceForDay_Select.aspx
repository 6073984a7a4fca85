<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportSaleInstanceForDay_Select_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.ReportSaleInstanceForDay_Select" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
项目 <asp:DropDownList ID="ddlProject" runat="server" />
<asp:ImageButton ID="ibtGO" runat="server" AlternateText="查询" />
<asp:Label ID="lblCompany" runat="server" />
公司 <asp:DropDownList ID="ddlCompany" runat="server" AutoPostBack="true" />
<asp:Label ID="lblData" runat="server" />
<asp:Label ID="lblEndDate" runat="server" />
开始日期 <asp:TextBox ID="txtStartDate" runat="server" />
结束日期 <asp:TextBox ID="txtEndDate" runat="server" />
</form>
</body>
</html>
