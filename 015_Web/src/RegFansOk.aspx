<%@ Page Language="C#" AutoEventWireup="true" Inherits="RegFansOk" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
