<%@ Page Language="C#" AutoEventWireup="true" Inherits="PictureGame" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
