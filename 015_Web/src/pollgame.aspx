<%@ Page Language="C#" AutoEventWireup="true" Inherits="PollGame" %>
<%@ Register Src="~/Top2.ascx" TagName="Module_Top2" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form id="form1" runat="server">
<input type="text" id="tfid" runat="server" />
<asp:Button ID="btn_Next" runat="server" OnClick="btn_Next_Click" />
<asp:Button ID="btn_Poll" runat="server" OnClick="btn_Poll_Click" />
<uc1:Module_Top2 ID="Top1" runat="server" />
<asp:Repeater ID="rptFreshAlbum" runat="server" />
</form>
</body>
</html>
