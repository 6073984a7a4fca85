<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Index.Mobile" %>
<%@ Register TagPrefix="cc1" Namespace="web.Controls" Assembly="Community" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
<cc1:head1 ID="Head1" runat="server" />
</form>
</body>
</html>
