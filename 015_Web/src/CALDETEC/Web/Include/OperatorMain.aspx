<%@ Page Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.Include.OperatorMain" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblShowIframe" runat="server" />
<asp:HyperLink ID="HyperLinkClose" runat="server" />
<div id="Div1" runat="server"></div>
</form>
</body>
</html>
