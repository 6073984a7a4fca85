<%@ Page Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.SaleAnalysis.DrawSalseCurve3" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
