<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.dyyjdjb_print_tms" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= scriptBuilder %></script>
</body>
</html>
