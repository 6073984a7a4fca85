<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportMortagageStat_Select_aspx" Inherits="CALDETEC.Web.StatisticReport.FinaancesReport.ReportMortagageStat_Select" %>
<%@ Register Src="~/CALDETEC/Web/PublicPage/ProjectSelect.ascx" TagName="Project" TagPrefix="uc1" %>
<html>
<head><title></title><script src="../../Include/Common.js"></script></head>
<body>
<form runat="server">
<asp:ImageButton ID="ibtGO" runat="server" AlternateText="查询" />
<asp:Label ID="lblData" runat="server" />
开始日期 <asp:TextBox ID="txtStartDate" runat="server" />
结束日期 <asp:TextBox ID="txtEndDate" runat="server" />
<uc1:Project ID="UCProject" runat="server" />
</form>
</body>
</html>
