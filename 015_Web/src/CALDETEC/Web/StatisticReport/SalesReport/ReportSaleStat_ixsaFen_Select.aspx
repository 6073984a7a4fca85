<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportSaleStat_ixsaFen_Select_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.ReportSaleStat_ixsaFen_Select" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="ibtGO" runat="server" AlternateText="查询" />
<asp:DropDownList ID="ddlProjectID" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="ddlPeriodID" runat="server" />
<asp:DropDownList ID="ddlRegion" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtStartDate" runat="server" />
<asp:TextBox ID="txtEndDate" runat="server" />
<asp:DropDownList ID="ddlCompany" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="ddlBuilding" runat="server" />
<asp:Label ID="lblData" runat="server" />
</form>
</body>
</html>
