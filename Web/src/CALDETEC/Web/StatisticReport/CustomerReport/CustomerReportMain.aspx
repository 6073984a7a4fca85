<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomerReportMain_aspx" Inherits="CALDETEC.Web.StatisticReport.CustomerReport.CustomerReportMain" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Table ID="tblCustomReport" runat="server" />
<div id="DivCompanyReport" runat="server"></div>
</form>
</body>
</html>
