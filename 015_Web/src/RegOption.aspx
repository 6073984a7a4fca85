<%@ Page Language="C#" AutoEventWireup="true" Inherits="RegOption" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
