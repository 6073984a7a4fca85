<%@ Page Language="C#" AutoEventWireup="true" Inherits="Ajax_Album" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
