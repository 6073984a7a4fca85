<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.Kstjwxdccl_print_ss" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= PrintScript %></script>
</body>
</html>
