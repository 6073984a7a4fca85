<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportGroupMain_aspx" Inherits="CALDETEC.Web.StatisticReport.GroupReport.ReportGroupMain" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblContent" runat="server" />
<div id="DivSaleData" runat="server"></div>
</form>
</body>
</html>
