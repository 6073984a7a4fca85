<%@ Page Language="C#" AutoEventWireup="true" Inherits="Image" %>
<html>
<head id="Head1" runat="server"></head>
<body>
<form runat="server">
<asp:Image ID="img" runat="server" />
</form>
</body>
</html>
