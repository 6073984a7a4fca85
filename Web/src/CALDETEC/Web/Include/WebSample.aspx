<%@ Page Language="C#" AutoEventWireup="false" ClassName="WebSample_aspx" Inherits="CALDETEC.Web.Include.WebSample" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
