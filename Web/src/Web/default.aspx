<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web._Default" %>
<html>
<head id="Head1" runat="server"></head>
<body>
<form runat="server">
</form>
</body>
</html>
