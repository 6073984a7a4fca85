<%@ Page Language="C#" %>
<html>
<head><title></title></head>
<body>
<%= Server.HtmlEncode(Request.QueryString["bt"]) %>
</body>
</html>
