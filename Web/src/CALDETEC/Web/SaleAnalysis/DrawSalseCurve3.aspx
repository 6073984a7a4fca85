<%@ Page Language="C#" AutoEventWireup="false" ClassName="DrawSalseCurve3_aspx" Inherits="CALDETEC.Web.SaleAnalysis.DrawSalseCurve3" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
