<%@ Page Language="C#" AutoEventWireup="true" Inherits="my_space" %>
<%@ Register Src="~/Top2.ascx" TagName="Module_Top2" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<uc1:Module_Top2 ID="Top2_1" runat="server" />
<asp:Repeater ID="rptAlbumPic" runat="server" />
<asp:Repeater ID="rptMyAlbum" runat="server" />
<asp:Repeater ID="rptList" runat="server" />
</form>
</body>
</html>
