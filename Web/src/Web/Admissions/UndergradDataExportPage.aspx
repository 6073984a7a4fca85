<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.UndergradDataExportPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
报名库 <asp:RadioButton ID="RegistrationRadio" runat="server" GroupName="sjk" />
录取库 <asp:RadioButton ID="AdmissionRadio" runat="server" GroupName="sjk" />
</form>
</body>
</html>
