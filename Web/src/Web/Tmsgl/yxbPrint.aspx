<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.yxbPrint" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="MessageLabel" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<table id="FormTable" runat="server"></table>
<asp:LinkButton ID="cmdPint" runat="server" Text="打印" />
<asp:Label ID="NameLabel" runat="server" />
<asp:Label ID="GenderLabel" runat="server" />
<asp:Label ID="BirthDateLabel" runat="server" />
<asp:Label ID="GraduateCollegeLabel" runat="server" />
<asp:Label ID="GraduateMajorLabel" runat="server" />
<asp:Label ID="ApplicantCountLabel" runat="server" />
<asp:Label ID="MajorRankLabel" runat="server" />
<asp:Label ID="ExemptionFlagLabel" runat="server" />
<asp:Label ID="PhoneLabel" runat="server" />
<asp:Label ID="IdentityCodeLabel" runat="server" />
<asp:Label ID="PostalCodeLabel" runat="server" />
<asp:Label ID="AddressLabel" runat="server" />
<asp:Label ID="AppliedCollegeLabel" runat="server" />
<asp:Label ID="AppliedMajorLabel" runat="server" />
<asp:Label ID="lblcet4" runat="server" />
<asp:Label ID="lblcet6" runat="server" />
<asp:Label ID="ApplicationStatusLabel" runat="server" />
<asp:Label ID="ApplicationNoLabel" runat="server" />
<asp:Label ID="ReportedFlagLabel" runat="server" />
<asp:Label ID="ExamNoLabel" runat="server" />
<table><tr id="ExamNoRow" runat="server"></tr></table>
<asp:Label ID="PostalCodeText" runat="server" />
<asp:Label ID="AddressText" runat="server" />
<table id="NoticeTable" runat="server"></table>
</form>
</body>
</html>
