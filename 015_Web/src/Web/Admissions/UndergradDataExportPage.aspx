<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.UndergradDataExportPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
<asp:RadioButton ID="RegistrationRadio" runat="server" />
<asp:RadioButton ID="AdmissionRadio" runat="server" />
</form>
</body>
</html>
