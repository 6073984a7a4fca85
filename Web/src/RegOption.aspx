<%@ Page Language="C#" AutoEventWireup="true" Inherits="RegOption" %>
<html>
<head><title></title></head>
<body>
<p><a href="register.aspx">注册</a> <a href="RegCode.aspx">美女招募</a></p>
</body>
</html>
