<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.dyxsbxb_ss_print" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= CommandScript %></script>
</body>
</html>
