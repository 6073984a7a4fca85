<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.UndealBook" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
<asp:DataGrid ID="DataGrid1" runat="server" />
</form>
</body>
</html>
