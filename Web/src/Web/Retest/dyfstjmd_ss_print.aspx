<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.dyfstjmd_ss_print" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= PrintScript %></script>
</body>
</html>
