<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.dyyjdjb_print_ss" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= ScriptBuffer %></script>
</body>
</html>
