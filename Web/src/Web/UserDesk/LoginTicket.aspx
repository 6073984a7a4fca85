<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.UserDesk.LoginTicket" %>
<html>
<head><title></title></head>
<body>
<form id="form1" runat="server">
<asp:HiddenField ID="hidHttpURL" runat="server" />
</form>
</body>
</html>
