<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Bswb.xxywDialog" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
信息有误说明 <asp:TextBox ID="noteBox" runat="server" />
<asp:Button ID="btnSave" runat="server" Text="保存" />
<asp:Button ID="btnClose" runat="server" Text="关闭" />
</form>
</body>
</html>
