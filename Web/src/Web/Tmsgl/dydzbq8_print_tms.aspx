<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.dydzbq8_print_tms" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= ScriptBuffer %></script>
</body>
</html>
