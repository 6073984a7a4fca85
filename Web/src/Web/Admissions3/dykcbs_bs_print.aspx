<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions3.dykcbs_bs_print" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= SheetCommands %></script>
</body>
</html>
