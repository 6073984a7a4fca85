<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.tzgg.ftb_imagegallery1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
