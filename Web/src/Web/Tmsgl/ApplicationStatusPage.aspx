<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.ApplicationStatusPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="NameLabel" runat="server" />
<asp:Panel ID="Panel1" runat="server" />
<asp:Label ID="InterviewTimeLabel" runat="server" />
<asp:Label ID="InterviewPlaceLabel" runat="server" />
<asp:Label ID="lblyx" runat="server" />
<asp:Label ID="ContactPhoneLabel" runat="server" />
<asp:Label ID="CollegeCaptionLabel" runat="server" />
<asp:Label ID="CollegeNameLabel" runat="server" />
<asp:Label ID="MajorCaptionLabel" runat="server" />
<asp:Label ID="MajorNameLabel" runat="server" />
<asp:Panel ID="Panel2" runat="server" />
<asp:Label ID="StatementLabel" runat="server" />
<asp:Label ID="lblstatus" runat="server" />
<asp:Label ID="RemarkLabel" runat="server" />
<asp:Label ID="ApplicationNoLabel" runat="server" />
</form>
</body>
</html>
