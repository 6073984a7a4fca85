<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.yxbPrint1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="ViewGenderLabel" runat="server" />
<asp:Label ID="ViewBirthDateLabel" runat="server" />
<asp:Label ID="ViewGraduateCollegeLabel" runat="server" />
<asp:Label ID="ViewGraduateMajorLabel" runat="server" />
<asp:Label ID="ViewApplicantCountLabel" runat="server" />
<asp:Label ID="ViewMajorRankLabel" runat="server" />
<asp:Label ID="ViewExemptionFlagLabel" runat="server" />
<asp:Label ID="ViewPhoneLabel" runat="server" />
<asp:Label ID="ViewIdentityCodeLabel" runat="server" />
<asp:Label ID="ViewPostalCodeLabel" runat="server" />
<asp:Label ID="ViewAddressLabel" runat="server" />
<asp:Label ID="ViewAppliedCollegeLabel" runat="server" />
<asp:Label ID="ViewAppliedMajorLabel" runat="server" />
<asp:Label ID="lblcet4" runat="server" />
<asp:Label ID="lblcet6" runat="server" />
<asp:Label ID="ViewApplicationNoLabel" runat="server" />
<asp:Label ID="ViewApplicationStatusLabel" runat="server" />
<asp:Label ID="ViewPostalCodeText" runat="server" />
<asp:Label ID="ViewReportedFlagLabel" runat="server" />
<asp:Label ID="ViewExamNoLabel" runat="server" />
<table><tr id="ViewExamNoRow" runat="server"></tr></table>
<asp:Label ID="ViewAddressText" runat="server" />
<asp:Label ID="ViewNameLabel" runat="server" />
</form>
</body>
</html>
