<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.PublicClass" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
