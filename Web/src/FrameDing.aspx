<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameDing" %>
<html>
<head><title></title></head>
<body>
<p class="info"><%= info %></p>
</body>
</html>
