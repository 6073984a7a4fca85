<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions3.dytkstdbq_print" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= scriptBuilder %></script>
</body>
</html>
