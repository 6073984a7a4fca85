<%@ Page Language="C#" AutoEventWireup="true" Inherits="RegFansOk" %>
<html>
<head><title></title></head>
<body>
<p>邀请已发出</p>
</body>
</html>
