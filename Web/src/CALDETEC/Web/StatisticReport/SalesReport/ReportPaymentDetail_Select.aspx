<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportPaymentDetail_Select_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.ReportPaymentDetail_Select" %>
<%@ Register Src="~/CALDETEC/Web/PublicPage/ProjectSelect.ascx" TagName="Project" TagPrefix="uc1" %>
<html>
<head><title></title><script src="../../Include/Common.js"></script></head>
<body>
<form runat="server">
<asp:ImageButton ID="ibtGO" runat="server" AlternateText="查询" />
<asp:Label ID="lblData" runat="server" />
类型 <asp:DropDownList ID="ddlType" runat="server"><asp:ListItem Value="-1">所有</asp:ListItem></asp:DropDownList>
客户名称 <asp:TextBox ID="txtCustomerName" runat="server" />
开始日期 <asp:TextBox ID="txtStartDate" runat="server" />
结束日期 <asp:TextBox ID="txtEndDate" runat="server" />
<uc1:Project ID="UCProject" runat="server" />
</form>
</body>
</html>
