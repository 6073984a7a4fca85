<%@ Page Language="C#" AutoEventWireup="true" Inherits="SearchIndex" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
