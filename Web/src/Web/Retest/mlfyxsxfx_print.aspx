<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.mlfyxsxfx_print" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= stmp %></script>
</body>
</html>
