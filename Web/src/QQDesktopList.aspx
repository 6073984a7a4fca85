<%@ Page Language="C#" AutoEventWireup="true" Inherits="QQDesktopList" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
