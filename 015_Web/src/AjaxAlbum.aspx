<%@ Page Language="C#" AutoEventWireup="true" Inherits="AjaxAlbum" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
