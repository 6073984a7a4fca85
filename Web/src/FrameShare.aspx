<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameShare" %>
<html>
<head><title></title></head>
<body>
<p class="share"><a href="<%= info %>"><%= HttpUtility.UrlDecode(title) %></a></p>
</body>
</html>
