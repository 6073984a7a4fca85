<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.KstjbxdcPrint_ss" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= printScript %></script>
</body>
</html>
