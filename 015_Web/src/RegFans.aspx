<%@ Page Language="C#" AutoEventWireup="true" Inherits="RegFans" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<input type="text" id="txtEmail" runat="server" />
<asp:Button ID="btnReg" runat="server" OnClick="btnReg_Click" />
</form>
</body>
</html>
