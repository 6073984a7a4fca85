<%@ Page Language="C#" AutoEventWireup="true" Inherits="GirlShow_new" %>
<%@ Register Src="~/Top2.ascx" TagName="Module_Top2" TagPrefix="uc1" %>
<html>
<head id="Head1" runat="server"></head>
<body>
<form id="form1" runat="server">
<uc1:Module_Top2 ID="Top1" runat="server" />
<asp:Repeater ID="rptSomeonesGift" runat="server" />
<asp:Repeater ID="rptOwnermid" runat="server" />
<asp:Repeater ID="rptOwnerright" runat="server" />
<asp:Repeater ID="rptNovelty" runat="server" />
<asp:Repeater ID="rptNovelty2" runat="server" />
<asp:TextBox ID="txtFID" style="display:none" runat="server" />
</form>
</body>
</html>
