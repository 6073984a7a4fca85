<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.dydzbq8_print_ss" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= stmp %></script>
</body>
</html>
