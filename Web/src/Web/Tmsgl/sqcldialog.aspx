<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.sqcldialog" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Button ID="btnSave" runat="server" Text="保存" />
备注 <asp:TextBox ID="txtbz" runat="server" />
<asp:Button ID="btnClose" runat="server" Text="关闭" />
</form>
</body>
</html>
