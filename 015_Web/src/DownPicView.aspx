<%@ Page Language="C#" AutoEventWireup="true" Inherits="DownPicView" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
