<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions3.dycscjmc_ss1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= ScriptBuffer %></script>
</body>
</html>
