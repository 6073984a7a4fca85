<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportGroupSale_Select_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.ReportGroupSale_Select" %>
<html>
<head><title></title><script src="../../Include/Common.js"></script></head>
<body>
<form runat="server">
<asp:Label ID="lblStartDate" runat="server" />
类型 <asp:DropDownList ID="ddlType" runat="server"><asp:ListItem Value="1">日报</asp:ListItem><asp:ListItem Value="2">周报</asp:ListItem></asp:DropDownList>
<asp:ImageButton ID="ibtGO" runat="server" AlternateText="查询" />
公司 <asp:DropDownList ID="ddlCompany" runat="server" />
<asp:Label ID="lblData" runat="server" />
</form>
</body>
</html>
