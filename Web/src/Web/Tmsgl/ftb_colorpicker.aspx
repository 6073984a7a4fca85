<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.ftb_colorpicker" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
