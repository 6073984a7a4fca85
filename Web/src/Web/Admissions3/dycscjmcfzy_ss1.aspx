<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions3.dycscjmcfzy_ss1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= stmp %></script>
</body>
</html>
