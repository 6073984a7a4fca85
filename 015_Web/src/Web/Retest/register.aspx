<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.register" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DropDownList ID="DepartmentList" runat="server" />
<asp:DropDownList ID="UndergraduateMajorList" runat="server" />
<asp:TextBox ID="NameBox" runat="server" />
<asp:TextBox ID="PinyinBox" runat="server" />
<asp:DropDownList ID="GenderList" runat="server" />
<asp:TextBox ID="BirthDateBox" runat="server" />
<asp:DropDownList ID="IdTypeList" runat="server" />
<asp:TextBox ID="IdNumberBox" runat="server" />
<asp:DropDownList ID="EthnicityList" runat="server" />
<asp:DropDownList ID="HouseholdTypeList" runat="server" />
<asp:DropDownList ID="PoliticalStatusList" runat="server" />
<asp:DropDownList ID="EducationList" runat="server" />
<asp:DropDownList ID="DegreeList" runat="server" />
<asp:DropDownList ID="ServiceTypeList" runat="server" />
<asp:DropDownList ID="ExamSourceList" runat="server" />
<asp:DropDownList ID="ExamMethodList" runat="server" />
<asp:DropDownList ID="AdmissionCategoryList" runat="server" />
<asp:DropDownList ID="GraduateCollegeList" runat="server" />
<asp:TextBox ID="GraduateMajorBox" runat="server" />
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
<asp:TextBox ID="MailingAddressBox" runat="server" />
<asp:TextBox ID="PostcodeBox" runat="server" />
<asp:TextBox ID="PhoneBox" runat="server" />
<asp:TextBox ID="RewardRecordBox" runat="server" />
<asp:TextBox ID="RemarksBox" runat="server" />
<asp:DropDownList ID="ForeignLanguageList" runat="server" />
<asp:TextBox ID="txtemail" runat="server" />
<asp:DropDownList ID="PoliticalTheoryList" runat="server" />
<asp:TextBox ID="RegistrationNoBox" runat="server" />
<asp:DropDownList ID="SubmitUnitList" runat="server" />
<asp:DropDownList ID="HukouCityList" runat="server" />
<asp:DropDownList ID="NativeCityList" runat="server" />
<asp:DropDownList ID="UndergraduateCollegeList" runat="server" />
<asp:TextBox ID="PoliticalTheoryScoreBox" runat="server" />
<asp:TextBox ID="ForeignLanguageScoreBox" runat="server" />
<asp:TextBox ID="Subject1ScoreBox" runat="server" />
<asp:TextBox ID="Subject2ScoreBox" runat="server" />
<asp:TextBox ID="TotalScoreBox" runat="server" />
<asp:TextBox ID="ExtraInfoBox" runat="server" />
<asp:DropDownList ID="SubmitMajorList" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="SubmitDirectionList" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" Visible="false" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" Visible="false" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator23" runat="server" Visible="false" />
<asp:DropDownList ID="SubmitCollegeList" runat="server" AutoPostBack="true" />
<asp:TextBox ID="ExamineeNoBox" runat="server" />
<asp:ImageButton ID="cmdSaveExi" runat="server" AlternateText="返回" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="保存" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator7" runat="server" Visible="false" />
<asp:Label ID="SubmitExamineeNoLabel" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator8" runat="server" Visible="false" />
<asp:TextBox ID="Subject1NameBox" runat="server" />
<asp:TextBox ID="Subject2NameBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator9" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator10" runat="server" Visible="false" />
</form>
</body>
</html>
