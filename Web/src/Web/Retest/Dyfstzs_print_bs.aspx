<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.Dyfstzs_print_bs" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= Script %></script>
</body>
</html>
