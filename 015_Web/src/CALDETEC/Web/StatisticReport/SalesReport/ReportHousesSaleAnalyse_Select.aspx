<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportHousesSaleAnalyse_Select_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.ReportHousesSaleAnalyse_Select" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DropDownList ID="ddlGroupName" runat="server"><asp:ListItem Value="0">所有</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="ddlStatTypeName" runat="server"><asp:ListItem Value="0">所有</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="ddlHouseType" runat="server"><asp:ListItem Value="0">所有</asp:ListItem></asp:DropDownList>
<asp:Label ID="lblData" runat="server" />
<asp:TextBox ID="txtCompanyID" runat="server" />
<asp:DropDownList ID="ddlCompany" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtStartDate" runat="server" />
<asp:TextBox ID="txtEndDate" runat="server" />
<asp:DropDownList ID="ddlRegion" runat="server" />
<asp:ImageButton ID="ibtQuery" runat="server" AlternateText="查询" />
</form>
</body>
</html>
