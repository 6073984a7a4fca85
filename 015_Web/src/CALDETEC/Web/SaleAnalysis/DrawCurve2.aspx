<%@ Page Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.SaleAnalysis.DrawCurve2" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
