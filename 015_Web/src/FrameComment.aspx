<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameComment" %>
<html>
<head><title></title></head>
<body>
<form id="form1" runat="server">
<asp:CheckBox ID="cbSecret" runat="server" />
<asp:TextBox ID="txtContent" runat="server" />
<asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
</form>
</body>
</html>
