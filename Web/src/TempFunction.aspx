<%@ Page Language="C#" AutoEventWireup="true" Inherits="TempFunction" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Repeater ID="rptView" runat="server" />
<asp:Repeater ID="rptNoticeTitle" runat="server" />
<asp:Repeater ID="vipRep" runat="server" />
<asp:Repeater ID="rptFreshAlbum" runat="server" />
</form>
</body>
</html>
