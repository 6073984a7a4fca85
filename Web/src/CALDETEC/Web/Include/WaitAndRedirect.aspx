<%@ Page Language="C#" AutoEventWireup="false" ClassName="WaitAndRedirect_aspx" Inherits="CALDETEC.Web.Include.WaitAndRedirect" %>
<html>
<head><title></title></head>
<body onload="RedirectUrl()">
<form runat="server">
<asp:Label ID="LabelShowUrl" runat="server" />
</form>
</body>
</html>
