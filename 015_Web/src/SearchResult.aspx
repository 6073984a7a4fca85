<%@ Page Language="C#" AutoEventWireup="true" Inherits="SearchResult" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<div id="yesResultP" runat="server"></div>
<div id="noResultP" runat="server"></div>
<div id="hotAlbum" runat="server"></div>
<asp:Repeater ID="hotRep" runat="server" />
<asp:Repeater ID="rptResult" runat="server" />
</form>
</body>
</html>
