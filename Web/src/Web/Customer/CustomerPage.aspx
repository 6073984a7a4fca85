<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.customer.CustomerPage" %>
<%@ Register Src="~/Web/Controls/head1.ascx" TagName="head1" TagPrefix="uc1" %>
<%@ Register Src="~/Web/Controls/bottom1.ascx" TagName="bottom1" TagPrefix="uc2" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
<uc1:head1 ID="Head1" runat="server" />
<uc2:bottom1 ID="Bottom1" runat="server" />
</form>
</body>
</html>
