<%@ Page Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.PublicPage.ErrorPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:LinkButton ID="lbtBack" runat="server" />
</form>
</body>
</html>
