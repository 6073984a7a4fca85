<%@ Page Language="C#" AutoEventWireup="false" ClassName="CompanyMain_aspx" Inherits="CALDETEC.Web.StatisticReport.CompanyReport.CompanyMain" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Table ID="tblCustomReport" runat="server" />
<div id="DivSaleData" runat="server"></div>
</form>
</body>
</html>
