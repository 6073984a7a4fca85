<%@ Page Language="C#" AutoEventWireup="false" ClassName="DrawSalseCurve_aspx" Inherits="CALDETEC.Web.SaleAnalysis.DrawSalseCurve" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
