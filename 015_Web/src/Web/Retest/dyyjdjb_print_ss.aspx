<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.dyyjdjb_print_ss" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
