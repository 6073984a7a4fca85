<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.dyjyjjd_print_tms" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= Script %></script>
</body>
</html>
