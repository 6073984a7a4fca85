<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.dyzkz_ss_print" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= ScriptBuffer %></script>
</body>
</html>
