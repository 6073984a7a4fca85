<%@ Page Language="C#" AutoEventWireup="false" ClassName="SaleControlActiveX_aspx" Inherits="Web.SalesControl.SaleControlActiveX" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
