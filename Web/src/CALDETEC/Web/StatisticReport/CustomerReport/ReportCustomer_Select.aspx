<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportCustomer_Select_aspx" Inherits="CALDETEC.Web.StatisticReport.CustomerReport.ReportCustomer_Select" %>
<html>
<head><title></title><script src="../../Include/Common.js"></script></head>
<body>
<form runat="server">
<asp:Label ID="lblStartDate" runat="server" />
<asp:ImageButton ID="ibtGO" runat="server" AlternateText="查询" />
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
类型 <asp:DropDownList ID="ddlType" runat="server" AutoPostBack="true"><asp:ListItem Value="1">日</asp:ListItem><asp:ListItem Value="2">周</asp:ListItem><asp:ListItem Value="3">月</asp:ListItem><asp:ListItem Value="4">季</asp:ListItem><asp:ListItem Value="5">半年</asp:ListItem><asp:ListItem Value="6">年</asp:ListItem></asp:DropDownList>
事件类型 <asp:DropDownList ID="ddlEventType" runat="server" AutoPostBack="true"><asp:ListItem Value="-1">所有</asp:ListItem><asp:ListItem Value="2">来电</asp:ListItem><asp:ListItem Value="3">来访</asp:ListItem></asp:DropDownList>
<asp:Label ID="lblEventType" runat="server" />
公司 <asp:DropDownList ID="ddlCompany" runat="server" AutoPostBack="true" />
<asp:Label ID="lblProject" runat="server" />
<asp:Label ID="lblRegion" runat="server" />
区域 <asp:DropDownList ID="ddlRegion" runat="server" />
<asp:Label ID="lblCompany" runat="server" />
<asp:Label ID="lblData" runat="server" />
</form>
</body>
</html>
