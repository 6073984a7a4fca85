<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions3.kmtjsjqd_bs_print" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= ScriptBuffer %></script>
</body>
</html>
