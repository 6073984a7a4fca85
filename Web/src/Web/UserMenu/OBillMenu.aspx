<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.OBillMenu" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HiddenField ID="Hid_Rights" runat="server" />
</form>
</body>
</html>
