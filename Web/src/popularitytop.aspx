<%@ Page Language="C#" AutoEventWireup="true" Inherits="PopularityTop" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<ul class="menu"><%= menuleft %></ul>
<div class="tops"><%= mmTopShow %></div>
</form>
</body>
</html>
