<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameDing" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
