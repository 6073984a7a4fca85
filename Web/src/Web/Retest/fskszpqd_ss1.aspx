<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.ExamCardPrintPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= ScriptBuilder %></script>
</body>
</html>
