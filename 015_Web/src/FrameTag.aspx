<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameTag" %>
<html>
<head id="Head1" runat="server"></head>
<body>
<form id="form1" runat="server">
<asp:TextBox ID="txtTag" runat="server" />
<asp:Button ID="btnAdd" runat="server" OnClick="btnAdd_Click" />
</form>
</body>
</html>
