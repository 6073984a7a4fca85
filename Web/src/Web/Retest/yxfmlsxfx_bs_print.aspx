<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.yxfmlsxfx_bs_print" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= Output %></script>
</body>
</html>
