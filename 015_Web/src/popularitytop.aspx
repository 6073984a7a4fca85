<%@ Page Language="C#" AutoEventWireup="true" Inherits="PopularityTop" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
