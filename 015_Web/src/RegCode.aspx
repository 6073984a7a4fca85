<%@ Page Language="C#" AutoEventWireup="true" Inherits="RegCode" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
