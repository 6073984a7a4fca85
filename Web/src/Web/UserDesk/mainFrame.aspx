<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.UserDesk.mainFrame" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<script type="text/javascript"><%= strTree %></script>
</form>
</body>
</html>
