<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.dyyxfsmd_bs_print" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
