<%@ Page Language="C#" AutoEventWireup="false" ClassName="RptPlaneChart_aspx" Inherits="CALDETEC.Web.ChartReport.RptPlaneChart" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
