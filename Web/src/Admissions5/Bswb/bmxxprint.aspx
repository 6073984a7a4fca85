<%@ Page Language="C#" AutoEventWireup="false" Inherits="Admissions5.Bswb.bmxxprint" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblmsg" runat="server" />
<table id="tab2" runat="server"></table>
<asp:LinkButton ID="cmdPint" runat="server" Text="打印" />
<asp:LinkButton ID="Linkbutton1" runat="server" Text="打印(窄边距)" />
<table id="tab1" runat="server"></table>
</form>
</body>
</html>
