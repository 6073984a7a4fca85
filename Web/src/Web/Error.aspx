<%@ Page Language="C#" %>
<%-- The shop's error page: Register sends a customer here when her name is taken (insertCustomer answers -1). --%>
<html>
<head><title>注册失败</title></head>
<body>
<p>注册失败，该用户名已被注册！</p>
</body>
</html>
