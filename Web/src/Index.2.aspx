<%@ Page Language="C#" AutoEventWireup="true" Inherits="Index" %>
<%@ Register Src="~/Top.ascx" TagName="Module_Top" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<uc1:Module_Top ID="Top1" runat="server" />
<asp:Repeater ID="rptNoticeTitle" runat="server" />
<asp:Repeater ID="vipRep" runat="server" />
<asp:Repeater ID="rptFreshAlbum" runat="server" />
</form>
</body>
</html>
