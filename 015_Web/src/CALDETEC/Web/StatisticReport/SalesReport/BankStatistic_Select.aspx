<%@ Page Language="C#" AutoEventWireup="false" ClassName="BankStatistic_Select_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.BankStatistic_Select" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblData" runat="server" />
<asp:TextBox ID="txtEndDate" runat="server" />
<asp:TextBox ID="txtStartDate" runat="server" />
<asp:DropDownList ID="ddlBanks" runat="server" />
<asp:DropDownList ID="ddlPaymentTemplate" runat="server" />
<asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="ddlRegion" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="ddlBuilding" runat="server" />
<asp:DropDownList ID="ddlCompany" runat="server" />
<asp:ImageButton ID="ibtGO" runat="server" AlternateText="查询" />
</form>
</body>
</html>
