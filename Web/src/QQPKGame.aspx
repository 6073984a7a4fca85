<%@ Page Language="C#" AutoEventWireup="true" Inherits="QQPKGame" %>
<html>
<head><title></title></head>
<body>
</body>
</html>
