<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.CandidateInfoPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DropDownList ID="DepartmentDrop" runat="server" />
<asp:DropDownList ID="MajorDrop" runat="server" />
<asp:TextBox ID="NameBox" runat="server" />
<asp:TextBox ID="PinyinBox" runat="server" />
<asp:DropDownList ID="GenderDrop" runat="server" />
<asp:TextBox ID="BirthDateBox" runat="server" />
<asp:DropDownList ID="IdTypeDrop" runat="server" />
<asp:TextBox ID="IdNumberBox" runat="server" />
<asp:DropDownList ID="EthnicityDrop" runat="server" />
<asp:DropDownList ID="HukouTypeDrop" runat="server" />
<asp:DropDownList ID="PoliticalStatusDrop" runat="server" />
<asp:DropDownList ID="EducationDrop" runat="server" />
<asp:DropDownList ID="DegreeDrop" runat="server" />
<asp:DropDownList ID="ActiveServiceDrop" runat="server" />
<asp:DropDownList ID="ExamSourceDrop" runat="server" />
<asp:DropDownList ID="ExamTypeDrop" runat="server" />
<asp:DropDownList ID="ApplicantTypeDrop" runat="server" />
<asp:DropDownList ID="GraduateCollegeDrop" runat="server" />
<asp:TextBox ID="GraduateMajorBox" runat="server" />
<asp:TextBox ID="GraduationDateBox" runat="server" />
<asp:TextBox ID="HukouAddressBox" runat="server" />
<asp:DropDownList ID="BirthProvinceDrop" runat="server" />
<asp:TextBox ID="BirthAddressBox" runat="server" />
<asp:DropDownList ID="drpdass" runat="server" />
<asp:TextBox ID="ArchiveUnitBox" runat="server" />
<asp:TextBox ID="ArchivePostcodeBox" runat="server" />
<asp:TextBox ID="ArchiveAddressBox" runat="server" />
<asp:TextBox ID="WorkUnitBox" runat="server" />
<asp:TextBox ID="MailAddressBox" runat="server" />
<asp:TextBox ID="PostcodeBox" runat="server" />
<asp:TextBox ID="PhoneBox" runat="server" />
<asp:TextBox ID="AwardsBox" runat="server" />
<asp:TextBox ID="RemarkBox" runat="server" />
<asp:DropDownList ID="ForeignLanguageDrop" runat="server" />
<asp:TextBox ID="txtemail" runat="server" />
<asp:DropDownList ID="PoliticsDrop" runat="server" />
<asp:TextBox ID="RegistrationNoBox" runat="server" />
<asp:DropDownList ID="RecommendUnitDrop" runat="server" />
<asp:DropDownList ID="HukouProvinceDrop" runat="server" />
<asp:DropDownList ID="ApplyCollegeDrop" runat="server" />
<asp:TextBox ID="PoliticsScoreBox" runat="server" />
<asp:TextBox ID="ForeignScoreBox" runat="server" />
<asp:TextBox ID="Subject1ScoreBox" runat="server" />
<asp:TextBox ID="Subject2ScoreBox" runat="server" />
<asp:TextBox ID="TotalScoreBox" runat="server" />
<asp:TextBox ID="ExtraInfoBox" runat="server" />
<asp:DropDownList ID="RecommendMajorDrop" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="RecommendDirectionDrop" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:DropDownList ID="RecommendCollegeDrop" runat="server" AutoPostBack="true" />
<asp:TextBox ID="ExamineeNumberBox" runat="server" />
<asp:Label ID="RecommendExamNoLabel" runat="server" />
<asp:TextBox ID="Subject1NameBox" runat="server" />
<asp:TextBox ID="Subject2NameBox" runat="server" />
<asp:TextBox ID="EducationCertBox" runat="server" />
<asp:TextBox ID="DegreeCertBox" runat="server" />
<asp:DropDownList ID="NativePlaceDrop" runat="server" />
</form>
</body>
</html>
