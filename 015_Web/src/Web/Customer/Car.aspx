<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.customer.Car" %>
<%@ Register Src="~/Web/Controls/head1.ascx" TagName="head1" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
<uc1:head1 ID="Head1" runat="server" />
<asp:Panel ID="Panel1" runat="server" />
<asp:DataGrid ID="DataGrid1" runat="server" />
<asp:Panel ID="Panel2" runat="server" />
<table><tr><td id="totalPrice" runat="server"></td></tr></table>
<asp:ImageButton ID="ImageButton3" runat="server" />
<asp:ImageButton ID="ImageButton4" runat="server" />
<asp:ImageButton ID="ImageButton5" runat="server" />
</form>
</body>
</html>
