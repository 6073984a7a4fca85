<%@ Page Language="C#" AutoEventWireup="true" Inherits="uploadify" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
