<%@ Page Language="C#" AutoEventWireup="true" Inherits="AlbumShow" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
