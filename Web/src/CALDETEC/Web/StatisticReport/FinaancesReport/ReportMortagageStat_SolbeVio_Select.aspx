<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportMortagageStat_SolbeVio_Select_aspx" Inherits="CALDETEC.Web.StatisticReport.FinaancesReport.ReportMortagageStat_SolbeVio_Select" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
开始日期 <asp:TextBox ID="txtStartDate" runat="server" />
结束日期 <asp:TextBox ID="txtEndDate" runat="server" />
项目 <asp:DropDownList ID="ddlProjectID" runat="server" />
<asp:ImageButton ID="ibtGO" runat="server" AlternateText="查询" />
<asp:Label ID="lblData" runat="server" />
公司 <asp:DropDownList ID="ddlCompany" runat="server" />
区域 <asp:DropDownList ID="ddlRegion" runat="server" />
</form>
</body>
</html>
