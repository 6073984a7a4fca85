<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.dyyxfszhcj_ss_print" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= printBuffer %></script>
</body>
</html>
