<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportSubscribe_Select_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.ReportSubscribe_Select" %>
<%@ Register Src="~/CALDETEC/Web/PublicPage/ProjectSelect.ascx" TagName="Project" TagPrefix="uc1" %>
<html>
<head><title></title><script src="../../Include/Common.js"></script></head>
<body>
<form runat="server">
区域 <asp:DropDownList ID="ddlRegion" runat="server" />
<asp:ImageButton ID="ibtGO" runat="server" AlternateText="查询" />
<uc1:Project ID="UCProject" runat="server" />
<asp:Label ID="lblRegion" runat="server" />
<asp:Label ID="lblData" runat="server" />
<asp:Label ID="lblCustomerName" runat="server" />
客户名称 <asp:TextBox ID="txtCustomerName" runat="server" />
开始日期 <asp:TextBox ID="txtStartDate" runat="server" />
结束日期 <asp:TextBox ID="txtEndDate" runat="server" />
<asp:Label ID="lblBuilding" runat="server" />
</form>
</body>
</html>
