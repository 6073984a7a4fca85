<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.dyddtzs_bs_print" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= ScriptBuilder %></script>
</body>
</html>
