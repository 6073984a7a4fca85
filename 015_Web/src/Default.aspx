<%@ Page Language="C#" AutoEventWireup="true" Inherits="_Default" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<input type="text" id="userName" runat="server" />
<input type="password" id="password" runat="server" />
<div id="divlog" runat="server"></div>
<div id="dstate" runat="server"></div>
<asp:Repeater ID="rptView" runat="server" />
<asp:Repeater ID="vipRep" runat="server" />
<asp:Repeater ID="rptFreshAlbum" runat="server" />
<asp:ImageButton ID="ImageButton" runat="server" OnClick="ImageButton_Click" />
</form>
</body>
</html>
