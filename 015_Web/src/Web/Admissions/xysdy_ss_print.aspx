<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.xysdy_ss_print" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
