<%@ Page Language="C#" AutoEventWireup="false" ClassName="PopWindow_aspx" Inherits="CALDETEC.Web.PublicPage.PopWindow" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<iframe id="frmMain" runat="server"></iframe>
</form>
</body>
</html>
