<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportHousesSaleAnalyse_Select_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.ReportHousesSaleAnalyse_Select" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
组名 <asp:DropDownList ID="ddlGroupName" runat="server"><asp:ListItem Value="0">所有</asp:ListItem></asp:DropDownList>
统计类型 <asp:DropDownList ID="ddlStatTypeName" runat="server"><asp:ListItem Value="0">所有</asp:ListItem></asp:DropDownList>
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
户型 <asp:DropDownList ID="ddlHouseType" runat="server"><asp:ListItem Value="0">所有</asp:ListItem></asp:DropDownList>
<asp:Label ID="lblData" runat="server" />
<asp:TextBox ID="txtCompanyID" style="display:none" runat="server" />
公司 <asp:DropDownList ID="ddlCompany" runat="server" AutoPostBack="true" />
开始日期 <asp:TextBox ID="txtStartDate" runat="server" />
结束日期 <asp:TextBox ID="txtEndDate" runat="server" />
区域 <asp:DropDownList ID="ddlRegion" runat="server" />
<asp:ImageButton ID="ibtQuery" runat="server" AlternateText="查询" />
</form>
</body>
</html>
