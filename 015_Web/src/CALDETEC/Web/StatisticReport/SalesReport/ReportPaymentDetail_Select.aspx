<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportPaymentDetail_Select_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.ReportPaymentDetail_Select" %>
<%@ Register Src="~/CALDETEC/Web/PublicPage/ProjectSelect.ascx" TagName="Project" TagPrefix="uc1" %>
<html>
<head><title></title><script src="../../Include/Common.js"></script></head>
<body>
<form runat="server">
<asp:ImageButton ID="ibtGO" runat="server" AlternateText="查询" />
<asp:Label ID="lblData" runat="server" />
<asp:DropDownList ID="ddlType" runat="server"><asp:ListItem Value="-1">所有</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="txtCustomerName" runat="server" />
<asp:TextBox ID="txtStartDate" runat="server" />
<asp:TextBox ID="txtEndDate" runat="server" />
<uc1:Project ID="UCProject" runat="server" />
</form>
</body>
</html>
