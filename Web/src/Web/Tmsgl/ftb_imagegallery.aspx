<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.ftb_imagegallery" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
