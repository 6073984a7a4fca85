<%@ Page Language="C#" AutoEventWireup="true" Inherits="app360_PicList" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
