<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions3.dyabmdtjsjrs_ss_print" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= Script %></script>
</body>
</html>
