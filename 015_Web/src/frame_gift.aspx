<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameGift" %>
<html>
<head><title></title></head>
<body>
<form id="form1" runat="server">
<asp:Repeater ID="rptGiftList" runat="server" />
<input type="text" id="txtType" runat="server" />
<input type="text" id="txtTotal" runat="server" />
<asp:TextBox ID="txtCoin" runat="server" />
<asp:Button ID="btnAdd" runat="server" OnClick="btnAdd_Click" />
</form>
</body>
</html>
