<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl._default" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblCentext" runat="server" />
</form>
</body>
</html>
