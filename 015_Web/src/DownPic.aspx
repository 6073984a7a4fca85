<%@ Page Language="C#" AutoEventWireup="true" Inherits="DownPic" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
