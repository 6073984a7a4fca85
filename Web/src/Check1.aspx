<%@ Page Language="C#" AutoEventWireup="true" Inherits="Check1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
