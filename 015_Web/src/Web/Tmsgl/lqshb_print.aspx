<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.lqshb_print" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
