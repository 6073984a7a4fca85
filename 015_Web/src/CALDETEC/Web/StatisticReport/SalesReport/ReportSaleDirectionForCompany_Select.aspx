<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportSaleDirectionForCompany_Select_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.ReportSaleDirectionForCompany_Select" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="ibtGO" runat="server" AlternateText="查询" />
<asp:Label ID="lblData" runat="server" />
<asp:Label ID="lblCompany" runat="server" />
<asp:DropDownList ID="ddlCompany" runat="server" AutoPostBack="true" />
<asp:Label ID="lblProject" runat="server" />
<asp:DropDownList ID="ddlProject" runat="server" />
<asp:Label ID="lblStatLevel" runat="server" />
<asp:DropDownList ID="ddlStatLevel" runat="server"><asp:ListItem Value="0">项目</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="txtReportLevel" runat="server" />
<asp:TextBox ID="txtStartDate" runat="server" />
<asp:TextBox ID="txtEndDate" runat="server" />
<asp:TextBox ID="txtName" runat="server" />
</form>
</body>
</html>
