<%@ Page Language="C#" AutoEventWireup="true" Inherits="appqq_MMpk" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
