<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.PatientList" %>
<html>
<head><title></title></head>
<body>
<form id="form1" runat="server">
<asp:HiddenField ID="h_HospitalName" runat="server" />
<asp:HiddenField ID="h_DeptID" runat="server" />
<asp:HiddenField ID="h_NurseDept" runat="server" />
<asp:HiddenField ID="h_EntrFlag" runat="server" />
<asp:HiddenField ID="h_DeptDetail" runat="server" />
</form>
</body>
</html>
