<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.zs_ss_yxzsxx_print" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= ScriptBuffer %></script>
</body>
</html>
