<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.UserDesk.Menu" %>
<%@ Register Src="~/Web/UserMenu/SYSTEM.ascx" TagName="SYSTEM" TagPrefix="uc1" %>
<%@ Register Src="~/Web/UserMenu/REGIST.ascx" TagName="REGIST" TagPrefix="uc2" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
<uc1:SYSTEM ID="SYSTEM" runat="server" />
<uc2:REGIST ID="REGIST" runat="server" />
</form>
</body>
</html>
