<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.Lrtjks_Edit" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DropDownList ID="RegistrationCodeList" runat="server" />
<asp:DropDownList ID="AdmissionMajorList" runat="server" />
<asp:TextBox ID="NameBox" runat="server" />
<asp:TextBox ID="PinyinNameBox" runat="server" />
<asp:DropDownList ID="GenderList" runat="server" />
<asp:TextBox ID="BirthDateBox" runat="server" />
<asp:DropDownList ID="IdTypeList" runat="server" />
<asp:TextBox ID="IdNumberBox" runat="server" />
<asp:DropDownList ID="EthnicityList" runat="server" />
<asp:DropDownList ID="HouseholdTypeList" runat="server" />
<asp:DropDownList ID="PoliticalStatusList" runat="server" />
<asp:DropDownList ID="EducationLevelList" runat="server" />
<asp:DropDownList ID="DegreeList" runat="server" />
<asp:DropDownList ID="ServiceMemberList" runat="server" />
<asp:DropDownList ID="ExamSourceList" runat="server" />
<asp:DropDownList ID="ExamMethodList" runat="server" />
<asp:DropDownList ID="AdmissionCategoryList" runat="server" />
<asp:DropDownList ID="GraduationCollegeList" runat="server" />
<asp:TextBox ID="GraduationMajorBox" runat="server" />
<asp:TextBox ID="GraduationDateBox" runat="server" />
<asp:TextBox ID="RegisteredAddressBox" runat="server" />
<asp:DropDownList ID="BirthProvinceList" runat="server" />
<asp:TextBox ID="BirthPlaceBox" runat="server" />
<asp:DropDownList ID="drpdass" runat="server" />
<asp:TextBox ID="ArchiveUnitBox" runat="server" />
<asp:TextBox ID="ArchivePostalCodeBox" runat="server" />
<asp:TextBox ID="ArchiveAddressBox" runat="server" />
<asp:TextBox ID="WorkUnitBox" runat="server" />
<asp:TextBox ID="MailingAddressBox" runat="server" />
<asp:TextBox ID="PostalCodeBox" runat="server" />
<asp:TextBox ID="PhoneBox" runat="server" />
<asp:TextBox ID="RewardPunishmentBox" runat="server" />
<asp:TextBox ID="RemarkBox" runat="server" />
<asp:DropDownList ID="ForeignLanguageList" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="保存" />
<asp:TextBox ID="txtemail" runat="server" />
<asp:DropDownList ID="PoliticalTheoryList" runat="server" />
<asp:TextBox ID="RegistrationNoBox" runat="server" />
<asp:DropDownList ID="SubmitUnitList" runat="server" />
<asp:DropDownList ID="HouseholdCityList" runat="server" />
<asp:DropDownList ID="AdmissionUnitList" runat="server" />
<asp:TextBox ID="PoliticalScoreBox" runat="server" />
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
<asp:TextBox ID="Subject1NameBox" runat="server" />
<asp:TextBox ID="Subject2NameBox" runat="server" />
<asp:TextBox ID="EducationCertNoBox" runat="server" />
<asp:TextBox ID="DegreeCertNoBox" runat="server" />
<asp:DropDownList ID="NativePlaceList" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator2" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator3" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator5" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator6" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator7" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator8" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator11" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator13" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator14" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator15" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator16" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator17" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator18" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator19" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator20" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator21" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator22" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator30" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator31" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator32" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator33" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator34" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator35" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator36" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator37" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator38" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator41" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator1" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator4" runat="server" Visible="false" />
<asp:Label ID="ExamineeNoLabel" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator9" runat="server" Visible="false" />
<asp:ImageButton ID="cmdSaveExi" runat="server" AlternateText="返回" />
</form>
</body>
</html>
