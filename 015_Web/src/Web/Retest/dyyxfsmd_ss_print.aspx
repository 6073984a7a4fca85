<%@ Page Language="C#" AutoEventWireup="false" Inherits="dyyxfsmd_ss_print" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
