<%@ Page Language="C#" AutoEventWireup="false" ClassName="SaleManageHomePage_aspx" Inherits="CALDETEC.Web.MyHomePage.SaleManageHomePage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
