<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions3.StudentSheetPrintPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= SheetCommands %></script>
</body>
</html>
