<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.PrintModel.GetPrintList" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
