<%@ Page Language="C#" AutoEventWireup="true" Inherits="Ajax_GetCity" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
