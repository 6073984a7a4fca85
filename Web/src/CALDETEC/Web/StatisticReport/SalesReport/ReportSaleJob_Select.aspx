<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportSaleJob_Select_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.ReportSaleJob_Select" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
公司 <asp:DropDownList ID="ddlCompany" runat="server" AutoPostBack="true" />
区域 <asp:DropDownList ID="ddlRegion" runat="server" />
开始日期 <asp:TextBox ID="txtStartDate" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
结束日期 <asp:TextBox ID="txtEndDate" runat="server" />
类型 <asp:DropDownList ID="ddlType" runat="server" AutoPostBack="true"><asp:ListItem Value="1">日报</asp:ListItem><asp:ListItem Value="2">周报</asp:ListItem><asp:ListItem Value="3">月报</asp:ListItem><asp:ListItem Value="4">季报</asp:ListItem></asp:DropDownList>
<asp:ImageButton ID="ibtGO" runat="server" AlternateText="查询" />
<asp:Label ID="lblData" runat="server" />
</form>
</body>
</html>
