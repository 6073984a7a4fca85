<%@ Page Language="C#" AutoEventWireup="true" Inherits="SearchResult" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
</form>
</body>
</html>
