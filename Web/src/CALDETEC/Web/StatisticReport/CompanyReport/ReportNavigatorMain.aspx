<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportNavigatorMain_aspx" Inherits="CALDETEC.Web.StatisticReport.CompanyReport.ReportNavigatorMain" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<div id="DivSaleData" runat="server"></div>
<img id="imgMap" runat="server" />
<asp:Label ID="lblContent" runat="server" />
</form>
</body>
</html>
