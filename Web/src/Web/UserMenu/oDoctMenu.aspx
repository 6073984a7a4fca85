<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.oDoctMenu" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HiddenField ID="Hid_Word" runat="server" />
<asp:HiddenField ID="Hid_Xml" runat="server" />
</form>
</body>
</html>
