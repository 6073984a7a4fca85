<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.ReviewStatusPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="AdmissionsOpinionLabel" runat="server" />
<asp:Label ID="StatusMessageLabel" runat="server" />
<asp:Label ID="CollegeOpinionLabel" runat="server" />
</form>
</body>
</html>
