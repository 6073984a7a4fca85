<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.dykstxdz_ss_print" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= ScriptBuilder %></script>
</body>
</html>
