<%@ Page Language="C#" AutoEventWireup="true" Inherits="Ajax_Search" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
