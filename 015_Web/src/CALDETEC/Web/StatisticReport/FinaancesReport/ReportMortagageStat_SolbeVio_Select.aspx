<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportMortagageStat_SolbeVio_Select_aspx" Inherits="CALDETEC.Web.StatisticReport.FinaancesReport.ReportMortagageStat_SolbeVio_Select" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtStartDate" runat="server" />
<asp:TextBox ID="txtEndDate" runat="server" />
<asp:DropDownList ID="ddlProjectID" runat="server" />
<asp:ImageButton ID="ibtGO" runat="server" AlternateText="查询" />
<asp:Label ID="lblData" runat="server" />
<asp:DropDownList ID="ddlCompany" runat="server" />
<asp:DropDownList ID="ddlRegion" runat="server" />
</form>
</body>
</html>
