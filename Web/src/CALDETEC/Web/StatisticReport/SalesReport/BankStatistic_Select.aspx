<%@ Page Language="C#" AutoEventWireup="false" ClassName="BankStatistic_Select_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.BankStatistic_Select" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblData" runat="server" />
结束日期 <asp:TextBox ID="txtEndDate" runat="server" />
开始日期 <asp:TextBox ID="txtStartDate" runat="server" />
银行 <asp:DropDownList ID="ddlBanks" runat="server" />
付款模板 <asp:DropDownList ID="ddlPaymentTemplate" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
区域 <asp:DropDownList ID="ddlRegion" runat="server" AutoPostBack="true" />
楼栋 <asp:DropDownList ID="ddlBuilding" runat="server" />
公司 <asp:DropDownList ID="ddlCompany" runat="server" />
<asp:ImageButton ID="ibtGO" runat="server" AlternateText="查询" />
</form>
</body>
</html>
