<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportCustomerVisitDetail_Select_aspx" Inherits="CALDETEC.Web.StatisticReport.CustomerReport.ReportCustomerVisitDetail_Select" %>
<html>
<head><title></title><script src="../../Include/Common.js"></script></head>
<body>
<form runat="server">
<asp:Label ID="lblStartDate" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" />
类型 <asp:DropDownList ID="ddlType" runat="server"><asp:ListItem Value="1">日</asp:ListItem><asp:ListItem Value="2">周</asp:ListItem><asp:ListItem Value="3">月</asp:ListItem><asp:ListItem Value="4">季</asp:ListItem><asp:ListItem Value="5">半年</asp:ListItem><asp:ListItem Value="6">年</asp:ListItem></asp:DropDownList>
<asp:ImageButton ID="ibtGO" runat="server" AlternateText="查询" />
<asp:Label ID="lblEndDate" runat="server" />
公司 <asp:DropDownList ID="ddlCompany" runat="server" AutoPostBack="true" />
<asp:Label ID="lblData" runat="server" />
</form>
</body>
</html>
