<%@ Page Language="C#" AutoEventWireup="true" Inherits="QQDesktop" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
