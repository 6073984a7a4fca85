<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportSaleStat_ixsaFen_Select_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.ReportSaleStat_ixsaFen_Select" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="ibtGO" runat="server" AlternateText="查询" />
项目 <asp:DropDownList ID="ddlProjectID" runat="server" AutoPostBack="true" />
期数 <asp:DropDownList ID="ddlPeriodID" runat="server" />
区域 <asp:DropDownList ID="ddlRegion" runat="server" AutoPostBack="true" />
开始日期 <asp:TextBox ID="txtStartDate" runat="server" />
结束日期 <asp:TextBox ID="txtEndDate" runat="server" />
公司 <asp:DropDownList ID="ddlCompany" runat="server" AutoPostBack="true" />
楼栋 <asp:DropDownList ID="ddlBuilding" runat="server" />
<asp:Label ID="lblData" runat="server" />
</form>
</body>
</html>
