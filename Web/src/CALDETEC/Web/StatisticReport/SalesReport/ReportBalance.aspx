<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportBalance_aspx" Inherits="CALDETEC.Web.StatisticReport.SalesReport.ReportBalance" %>
<%@ Register Src="~/CALDETEC/Web/PublicPage/ProjectSelect.ascx" TagName="Project" TagPrefix="uc1" %>
<html>
<head><title></title><script src="../../Include/Common.js"></script></head>
<body>
<form runat="server">
客户名称 <asp:TextBox ID="txtCustomerName" runat="server" />
<asp:ImageButton ID="ibtGO" runat="server" AlternateText="查询" />
<asp:TextBox ID="txtLocation" style="display:none" runat="server" />
<asp:Label ID="lblTitle" runat="server" />
<div id="DivSaleData" runat="server"></div>
开始日期 <asp:TextBox ID="txtStartDate" runat="server" />
结束日期 <asp:TextBox ID="txtEndDate" runat="server" />
<asp:Label ID="lblData" runat="server" />
<uc1:Project ID="UCProject" runat="server" />
<asp:ImageButton ID="ibtConcertToExcel" runat="server" AlternateText="导出" />
</form>
</body>
</html>
