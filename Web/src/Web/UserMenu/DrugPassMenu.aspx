<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.DrugPassMenu1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
