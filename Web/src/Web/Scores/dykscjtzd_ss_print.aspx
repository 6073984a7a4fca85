<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.dykscjtzd_ss_print" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= SheetScript %></script>
</body>
</html>
