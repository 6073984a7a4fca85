<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.dyfscjmc_ss" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
