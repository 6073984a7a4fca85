<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Sales.SeleCustomer" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdH2C" runat="server" />
</form>
</body>
</html>
