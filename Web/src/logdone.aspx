<%@ Page Language="C#" AutoEventWireup="true" Inherits="logdone" %>
<html>
<head><title></title></head>
<body>
<p><%= test %></p>
</body>
</html>
