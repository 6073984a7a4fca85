<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.SubjectStatisticsPrint" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= OutputScript %></script>
</body>
</html>
