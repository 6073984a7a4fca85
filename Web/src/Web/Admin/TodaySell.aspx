<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.TodaySell" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
<asp:DataGrid ID="DataGrid1" runat="server" />
<table><tr><td id="TD1" runat="server"></td></tr></table>
</form>
</body>
</html>
