<%@ Page Language="C#" AutoEventWireup="true" Inherits="FrameTag" %>
<html>
<head id="Head1" runat="server"></head>
<body>
<form id="form1" runat="server">
<p class="info"><%= info %></p>
标签 <asp:TextBox ID="txtTag" runat="server" />
<asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
</form>
</body>
</html>
