<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.dyfstgjcb_bs_print" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= scriptBuilder %></script>
</body>
</html>
