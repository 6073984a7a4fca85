<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.CheckLogin" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
