<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Index.HandPc" %>
<%@ Register TagPrefix="cc1" Namespace="web.Controls" Assembly="Community" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
<cc1:head1 ID="Head1" runat="server" />
<asp:DataList ID="DataList1" runat="server" />
<asp:DataList ID="DataList2" runat="server" />
<asp:DataList ID="DataList3" runat="server" />
<asp:DataList ID="Datalist4" runat="server" />
<asp:DataList ID="Datalist5" runat="server" />
<asp:DataList ID="Datalist6" runat="server" />
<cc1:bottom1 ID="Bottom1" runat="server" />
</form>
</body>
</html>
