<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.dyzytjb_ss_print" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= ScriptBuilder %></script>
</body>
</html>
