<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.PrintModel.ChooseModelMothed" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
