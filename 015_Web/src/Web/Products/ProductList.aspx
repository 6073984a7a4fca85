<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Products.ProductList" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
<asp:DataGrid ID="DataGrid2" runat="server" />
</form>
</body>
</html>
