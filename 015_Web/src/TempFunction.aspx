<%@ Page Language="C#" AutoEventWireup="true" Inherits="TempFunction" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
