<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.dmmh_main" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
