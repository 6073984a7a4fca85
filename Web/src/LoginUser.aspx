<%@ Page Language="C#" AutoEventWireup="true" Inherits="LoginUser" %>
<%@ Register Src="~/WebLogin.ascx" TagName="WebLogin" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<uc1:WebLogin ID="WebLogin1" runat="server" />
</form>
</body>
</html>
