<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.dyxsbxb_bs_print" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= ScriptBuilder %></script>
</body>
</html>
