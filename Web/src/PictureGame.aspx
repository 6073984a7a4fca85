<%@ Page Language="C#" AutoEventWireup="true" Inherits="PictureGame" %>
<html>
<head><title></title></head>
<body>
<%= msg %>
<p class="share"><%= url %></p>
</body>
</html>
