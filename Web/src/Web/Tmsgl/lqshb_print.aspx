<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.lqshb_print" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= ScriptBuffer %></script>
</body>
</html>
