<%@ Page Language="C#" AutoEventWireup="true" Inherits="app360_PicList" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Button ID="btnpre" runat="server" Text="上一张" OnClick="btnpre_Click" />
<asp:Button ID="btnnext" runat="server" Text="下一张" OnClick="btnnext_Click" />
</form>
</body>
</html>
