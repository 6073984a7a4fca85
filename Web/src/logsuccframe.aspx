<%@ Page Language="C#" AutoEventWireup="true" Inherits="logsuccframe" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
