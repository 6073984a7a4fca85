<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions3.dyzkksmc_print" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= stmp %></script>
</body>
</html>
