<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.dyyxbktjb_ss_print" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= PrintBuffer %></script>
</body>
</html>
