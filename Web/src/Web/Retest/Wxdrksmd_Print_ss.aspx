<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.Wxdrksmd_Print_ss" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= ScriptBuilder %></script>
</body>
</html>
