<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest._default" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lbltjsm" runat="server" />
</form>
</body>
</html>
