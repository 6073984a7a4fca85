<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.dynlqmd_print_ss11" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= stmp %></script>
</body>
</html>
