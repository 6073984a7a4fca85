<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.PrintModel.SavePrintFormat" %>
<html>
<head><title></title></head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
