<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.dyyxkskmqk_bs_print" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
<script type="text/javascript"><%= scriptBuffer %></script>
</body>
</html>
