<%@ Page Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.PublicPage.PopWindow" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<div id="frmMain" runat="server"></div>
</form>
</body>
</html>
