<%@ Page Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.MyHomePage.SaleManageHomePage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
