<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameComment" %>
<html>
<head><title></title></head>
<body>
<form id="form1" runat="server">
评论 <asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" />
<asp:CheckBox ID="cbSecret" runat="server" Text="悄悄话" />
<asp:Button ID="btnSave" runat="server" Text="发表" OnClick="btnSave_Click" />
</form>
</body>
</html>
