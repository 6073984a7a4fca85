<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.WebForm2" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
