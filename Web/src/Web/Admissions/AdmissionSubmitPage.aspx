<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.AdmissionSubmitPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:LinkButton ID="SubmitButton" runat="server" Text="提交" />
<asp:LinkButton ID="lnkExit" runat="server" Text="返回" />
<asp:DataGrid ID="dgData" runat="server" />
</form>
</body>
</html>
