<%@ Page Language="C#" AutoEventWireup="true" Inherits="_Default" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
