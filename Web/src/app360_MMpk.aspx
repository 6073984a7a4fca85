<%@ Page Language="C#" AutoEventWireup="true" Inherits="app360_MMpk" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<input type="hidden" id="tfid" runat="server" />
<asp:Button ID="btn_Next" runat="server" Text="下一组" OnClick="btn_Next_Click" />
<asp:Button ID="btn_Poll" runat="server" Text="投票" OnClick="btn_Poll_Click" />
</form>
</body>
</html>
