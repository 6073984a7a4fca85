<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportFirstPeriodDetail_Select_aspx" Inherits="CALDETEC.Web.StatisticReport.CustomerReport.ReportFirstPeriodDetail_Select" %>
<%@ Register Src="~/CALDETEC/Web/PublicPage/ProjectSelect.ascx" TagName="Project" TagPrefix="uc1" %>
<html>
<head><title></title><script src="../../Include/Common.js"></script></head>
<body>
<form runat="server">
开始日期 <asp:TextBox ID="txtStartDate" runat="server" />
结束日期 <asp:TextBox ID="txtEndDate" runat="server" />
<asp:Label ID="lblCustomerName" runat="server" />
<asp:ImageButton ID="ibtGO" runat="server" AlternateText="查询" />
<asp:Label ID="lblData" runat="server" />
<uc1:Project ID="UCProject" runat="server" />
客户名称 <asp:TextBox ID="txtCustomerName" runat="server" />
</form>
</body>
</html>
