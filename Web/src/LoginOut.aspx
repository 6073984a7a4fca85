<%@ Page Language="C#" AutoEventWireup="true" Inherits="LoginOut" %>
<html>
<head><title></title></head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
