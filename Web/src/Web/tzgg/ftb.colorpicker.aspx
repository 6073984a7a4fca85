<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.tzgg.ftb_colorpicker" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
