<%@ Page Language="C#" AutoEventWireup="true" Inherits="LoginUser" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
