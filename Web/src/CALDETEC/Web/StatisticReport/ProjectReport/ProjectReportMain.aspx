<%@ Page Language="C#" AutoEventWireup="false" ClassName="ProjectReportMain_aspx" Inherits="CALDETEC.Web.StatisticReport.ProjectReport.ProjectReportMain" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Table ID="tblCustomReport" runat="server" />
<div id="DivSaleData" runat="server"></div>
</form>
</body>
</html>
