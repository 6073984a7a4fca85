<%@ Page Language="C#" AutoEventWireup="true" Inherits="logdone" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
