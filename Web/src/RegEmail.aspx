<%@ Page Language="C#" AutoEventWireup="true" Inherits="RegEmail" %>
<html>
<head><title></title></head>
<body>
<p>激活邮件已发送到 <%= email %></p>
</body>
</html>
