<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.RegistrationInfoPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DropDownList ID="ApplyMajorList" runat="server" />
<asp:TextBox ID="NameBox" runat="server" />
<asp:TextBox ID="PinyinBox" runat="server" />
<asp:DropDownList ID="GenderList" runat="server" />
<asp:TextBox ID="BirthDateBox" runat="server" />
<asp:DropDownList ID="IdTypeList" runat="server" />
<asp:TextBox ID="IdNumberBox" runat="server" />
<asp:DropDownList ID="EthnicList" runat="server" />
<asp:DropDownList ID="HouseholdTypeList" runat="server" />
<asp:DropDownList ID="PoliticalStatusList" runat="server" />
<asp:DropDownList ID="EducationList" runat="server" />
<asp:DropDownList ID="DegreeList" runat="server" />
<asp:DropDownList ID="EnrollmentTypeList" runat="server" />
<asp:DropDownList ID="ExamSourceList" runat="server" />
<asp:DropDownList ID="ExamMethodList" runat="server" />
<asp:DropDownList ID="ApplicantCategoryList" runat="server" />
<asp:DropDownList ID="GraduatingCollegeList" runat="server" />
<asp:TextBox ID="GraduatingMajorBox" runat="server" />
<asp:TextBox ID="GraduationDateBox" runat="server" />
<asp:TextBox ID="EducationCertNoBox" runat="server" />
<asp:TextBox ID="DegreeCertNoBox" runat="server" />
<asp:TextBox ID="RegisteredAddressBox" runat="server" />
<asp:DropDownList ID="BirthProvinceList" runat="server" />
<asp:TextBox ID="BirthPlaceBox" runat="server" />
<asp:DropDownList ID="drpdass" runat="server" />
<asp:TextBox ID="ArchiveUnitBox" runat="server" />
<asp:TextBox ID="ArchivePostcodeBox" runat="server" />
<asp:TextBox ID="ArchiveAddressBox" runat="server" />
<asp:TextBox ID="WorkUnitBox" runat="server" />
<asp:TextBox ID="MailAddressBox" runat="server" />
<asp:TextBox ID="PostcodeBox" runat="server" />
<asp:TextBox ID="PhoneBox" runat="server" />
<asp:TextBox ID="RewardPunishBox" runat="server" />
<asp:TextBox ID="RemarksBox" runat="server" />
<asp:DropDownList ID="ForeignLanguageExamList" runat="server" />
<asp:TextBox ID="txtemail" runat="server" />
<asp:DropDownList ID="PoliticsExamList" runat="server" />
<asp:TextBox ID="RegNumberBox" runat="server" />
<asp:DropDownList ID="ReportingUnitList" runat="server" />
<asp:DropDownList ID="HukouCountyList" runat="server" />
<asp:DropDownList ID="NativeCountyList" runat="server" />
<asp:DropDownList ID="ApplyCollegeList" runat="server" />
<asp:TextBox ID="PoliticsScoreBox" runat="server" />
<asp:TextBox ID="ForeignScoreBox" runat="server" />
<asp:TextBox ID="Subject1ScoreBox" runat="server" />
<asp:TextBox ID="Subject2ScoreBox" runat="server" />
<asp:TextBox ID="TotalScoreBox" runat="server" />
<asp:TextBox ID="AdditionalInfoBox" runat="server" />
<asp:DropDownList ID="ReviewMajorList" runat="server" />
<asp:DropDownList ID="ReviewDirectionList" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" Visible="false" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" Visible="false" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator23" runat="server" Visible="false" />
<asp:DropDownList ID="ReviewCollegeList" runat="server" />
<asp:TextBox ID="ExamineeNoBox" runat="server" />
<asp:DropDownList ID="RegistrationSiteList" runat="server" />
<asp:Label ID="ExamineeNoLabel" runat="server" />
<asp:TextBox ID="Subject1NameBox" runat="server" />
<asp:TextBox ID="Subject2NameBox" runat="server" />
</form>
</body>
</html>
