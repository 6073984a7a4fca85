<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.PgDailog" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
破格复试理由 <asp:TextBox ID="txtpgyy" runat="server" />
<asp:ImageButton ID="btnSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="btnClose" runat="server" AlternateText="关闭" />
备注 <asp:TextBox ID="txtbz" runat="server" />
</form>
</body>
</html>
