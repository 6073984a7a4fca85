<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.xysdy_bs_print" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= PrintScript %></script>
</body>
</html>
