<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.dydkcjtjb_bs_print" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= stmp %></script>
</body>
</html>
