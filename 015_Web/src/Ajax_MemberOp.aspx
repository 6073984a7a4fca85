<%@ Page Language="C#" AutoEventWireup="true" Inherits="Ajax_MemberOp" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
