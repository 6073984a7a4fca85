<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.ExamAccessSettingsPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:LinkButton ID="cmdAdd" runat="server" Text="保存" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
</form>
</body>
</html>
