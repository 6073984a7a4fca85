<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.download" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="DownFiel" runat="server" />
</form>
</body>
</html>
