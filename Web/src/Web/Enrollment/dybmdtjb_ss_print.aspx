<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.dybmdtjb_ss_print" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= ScriptBuffer %></script>
</body>
</html>
