<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportSale_Select_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.ReportSale_Select" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="ibtGO" runat="server" AlternateText="查询" />
项目 <asp:DropDownList ID="ddlProject" runat="server" />
类型 <asp:DropDownList ID="ddlType" runat="server"><asp:ListItem Value="1">日报</asp:ListItem><asp:ListItem Value="2">周报</asp:ListItem><asp:ListItem Value="3">月报</asp:ListItem><asp:ListItem Value="4">季报</asp:ListItem></asp:DropDownList>
公司 <asp:DropDownList ID="ddlCompany" runat="server" AutoPostBack="true" />
开始日期 <asp:TextBox ID="txtStartDate" runat="server" />
<asp:Label ID="lblData" runat="server" />
</form>
</body>
</html>
