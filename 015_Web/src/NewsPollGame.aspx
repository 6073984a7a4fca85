<%@ Page Language="C#" AutoEventWireup="true" Inherits="NewsPollGame" %>
<html>
<head><title></title></head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
