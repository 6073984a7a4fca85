<%@ Page Language="C#" AutoEventWireup="false" ClassName="DrawCurve2_aspx" Inherits="CALDETEC.Web.SaleAnalysis.DrawCurve2" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
