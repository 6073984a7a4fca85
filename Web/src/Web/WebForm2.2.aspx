<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.WebForm2" %>
<%@ Register TagPrefix="thinksea" Namespace="Thinksea.WebControls.PageNavigate" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
<asp:DataGrid ID="DataGrid1" runat="server" />
<thinksea:PageNavigate ID="PageNavigate1" runat="server" />
</form>
</body>
</html>
