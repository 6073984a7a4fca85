<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.dytmsjsh_print" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
