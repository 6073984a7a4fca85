<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.dyfstgjcb_ss_print" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= Script %></script>
</body>
</html>
