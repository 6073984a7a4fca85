<%@ Page Language="C#" AutoEventWireup="true" Inherits="ValidateNum" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
