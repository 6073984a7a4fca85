<%@ Page Language="C#" AutoEventWireup="false" ClassName="ReportNavigatorProjectMain_aspx" Inherits="CALDETEC.Web.StatisticReport.ProjectReport.ReportNavigatorProjectMain" %>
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
