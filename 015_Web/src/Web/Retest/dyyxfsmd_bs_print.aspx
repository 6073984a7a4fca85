<%@ Page Language="C#" AutoEventWireup="false" Inherits="dyyxfsmd_bs_print" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
