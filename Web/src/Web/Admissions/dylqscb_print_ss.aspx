<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.dylqscb_print_ss" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= Script %></script>
</body>
</html>
