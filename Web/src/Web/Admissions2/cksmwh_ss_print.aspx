<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.cksmwh_ss_print" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= ScriptBuilder %></script>
</body>
</html>
