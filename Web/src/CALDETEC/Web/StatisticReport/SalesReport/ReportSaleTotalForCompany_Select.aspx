<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportSaleTotalForCompany_Select_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.ReportSaleTotalForCompany_Select" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="ibtGO" runat="server" AlternateText="查询" />
<asp:Label ID="lblData" runat="server" />
<asp:Label ID="lblCompany" runat="server" />
公司 <asp:DropDownList ID="ddlCompany" runat="server" AutoPostBack="true" />
<asp:Label ID="lblProject" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" />
<asp:Label ID="lblStatLevel" runat="server" />
统计级别 <asp:DropDownList ID="ddlStatLevel" runat="server"><asp:ListItem Value="0">项目</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="txtReportLevel" style="display:none" runat="server" />
结束日期 <asp:TextBox ID="txtEndDate" runat="server" />
<asp:TextBox ID="txtName" style="display:none" runat="server" />
</form>
</body>
</html>
