<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.AdmissionSubmitPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:LinkButton ID="SubmitButton" runat="server" />
<asp:LinkButton ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
</form>
</body>
</html>
