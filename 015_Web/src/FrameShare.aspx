<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameShare" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
