<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Products.ProductList" %>
<%@ Register Src="~/Web/Controls/head1.ascx" TagName="head1" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
<uc1:head1 ID="Head1" runat="server" />
<asp:DataGrid ID="DataGrid2" runat="server" />
</form>
</body>
</html>
