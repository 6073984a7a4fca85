<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Index.ProdectShow" %>
<%@ Register TagPrefix="cc1" Namespace="web.Controls" Assembly="Community" %>
<%@ Register TagPrefix="thinksea" Namespace="Thinksea.WebControls.PageNavigate" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
<cc1:head1 ID="Head1" runat="server" />
<asp:DataGrid ID="DataGrid2" runat="server" />
<thinksea:PageNavigate ID="PageNavigate1" runat="server" />
<cc1:bottom1 ID="Bottom1" runat="server" />
</form>
</body>
</html>
