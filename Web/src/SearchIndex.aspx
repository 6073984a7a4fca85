<%@ Page Language="C#" AutoEventWireup="true" Inherits="SearchIndex" %>
<html>
<head><title></title></head>
<body>
<div class="keyindex"><%= KeyIndex %></div>
<a name="p"></a><div class="procity"><%= ProCity %></div>
<a name="c"></a><div class="typetag"><%= TypeTag %></div>
<a name="j"></a><div class="job"><%= Job %></div>
</body>
</html>
