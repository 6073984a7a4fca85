<%@ Page Language="C#" AutoEventWireup="true" Inherits="RegEmail" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
