<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.zsdashprint_bs" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= stmp %></script>
</body>
</html>
