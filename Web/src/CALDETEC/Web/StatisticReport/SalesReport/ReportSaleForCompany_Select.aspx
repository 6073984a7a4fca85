<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportSaleForCompany_Select_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.ReportSaleForCompany_Select" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblEndDate" runat="server" />
<asp:ImageButton ID="ibtGO" runat="server" AlternateText="查询" />
<asp:Label ID="lblData" runat="server" />
<asp:TextBox ID="txtName" style="display:none" runat="server" />
公司 <asp:DropDownList ID="ddlCompany" runat="server" AutoPostBack="true" />
项目 <asp:DropDownList ID="ddlProject" runat="server" />
<asp:Label ID="lblCompany" runat="server" />
<asp:Label ID="lblProject" runat="server" />
<asp:TextBox ID="txtReportLevel" style="display:none" runat="server" />
统计级别 <asp:DropDownList ID="ddlStatLevel" runat="server"><asp:ListItem Value="0">项目</asp:ListItem></asp:DropDownList>
<asp:Label ID="lblStatLevel" runat="server" />
开始日期 <asp:TextBox ID="txtStartDate" runat="server" />
结束日期 <asp:TextBox ID="txtEndDate" runat="server" />
日期 <asp:DropDownList ID="ddlDate" runat="server" AutoPostBack="true"><asp:ListItem Value="日报">日报</asp:ListItem><asp:ListItem Value="周报">周报</asp:ListItem><asp:ListItem Value="月报">月报</asp:ListItem><asp:ListItem Value="季报">季报</asp:ListItem></asp:DropDownList>
</form>
</body>
</html>
