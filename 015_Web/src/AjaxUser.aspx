<%@ Page Language="C#" AutoEventWireup="true" Inherits="AjaxUser" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
