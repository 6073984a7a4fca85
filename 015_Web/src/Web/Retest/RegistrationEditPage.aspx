<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.RegistrationEditPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DropDownList ID="DepartmentDropDown" runat="server" />
<asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
<asp:TextBox ID="NameTextBox" runat="server" />
<asp:TextBox ID="PinyinTextBox" runat="server" />
<asp:DropDownList ID="GenderDropDown" runat="server" />
<asp:TextBox ID="BirthDateTextBox" runat="server" />
<asp:DropDownList ID="IdTypeDropDown" runat="server" />
<asp:TextBox ID="IdNumberTextBox" runat="server" />
<asp:DropDownList ID="EthnicityDropDown" runat="server" />
<asp:DropDownList ID="HukouTypeDropDown" runat="server" />
<asp:DropDownList ID="PoliticalStatusDropDown" runat="server" />
<asp:DropDownList ID="EducationDropDown" runat="server" />
<asp:DropDownList ID="DegreeDropDown" runat="server" />
<asp:DropDownList ID="ServiceStatusDropDown" runat="server" />
<asp:DropDownList ID="ExamSourceDropDown" runat="server" />
<asp:DropDownList ID="ExamTypeDropDown" runat="server" />
<asp:DropDownList ID="ApplicantCategoryDropDown" runat="server" />
<asp:DropDownList ID="GraduateCollegeDropDown" runat="server" />
<asp:TextBox ID="GraduateMajorTextBox" runat="server" />
<asp:TextBox ID="GraduationDateTextBox" runat="server" />
<asp:TextBox ID="EducationCertificateTextBox" runat="server" />
<asp:TextBox ID="DegreeCertificateTextBox" runat="server" />
<asp:TextBox ID="RegisteredAddressTextBox" runat="server" />
<asp:DropDownList ID="BirthProvinceDropDown" runat="server" />
<asp:TextBox ID="BirthPlaceTextBox" runat="server" />
<asp:DropDownList ID="drpdass" runat="server" />
<asp:TextBox ID="ArchiveUnitTextBox" runat="server" />
<asp:TextBox ID="ArchivePostalCodeTextBox" runat="server" />
<asp:TextBox ID="ArchiveAddressTextBox" runat="server" />
<asp:TextBox ID="WorkUnitTextBox" runat="server" />
<asp:TextBox ID="MailingAddressTextBox" runat="server" AutoPostBack="true" />
<asp:TextBox ID="PostalCodeTextBox" runat="server" />
<asp:TextBox ID="PhoneTextBox" runat="server" />
<asp:TextBox ID="AwardsTextBox" runat="server" />
<asp:TextBox ID="RemarksTextBox" runat="server" />
<asp:DropDownList ID="ForeignLanguageDropDown" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="保存" />
<asp:TextBox ID="txtemail" runat="server" />
<asp:DropDownList ID="FirstSubjectDropDown" runat="server" />
<asp:TextBox ID="RegistrationNumberTextBox" runat="server" />
<asp:DropDownList ID="HukouProvinceDropDown" runat="server" />
<asp:DropDownList ID="NativeProvinceDropDown" runat="server" />
<asp:TextBox ID="FirstSubjectScoreTextBox" runat="server" />
<asp:TextBox ID="ForeignLanguageScoreTextBox" runat="server" />
<asp:TextBox ID="Subject1ScoreTextBox" runat="server" />
<asp:TextBox ID="Subject2ScoreTextBox" runat="server" />
<asp:TextBox ID="TotalScoreTextBox" runat="server" />
<asp:TextBox ID="ExamMajorInfoTextBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator23" runat="server" Visible="false" />
<asp:Label ID="SubmissionCodeLabel" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator7" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator8" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator11" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator12" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator13" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator14" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator16" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator17" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator18" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator20" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator21" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator22" runat="server" Visible="false" />
<asp:TextBox ID="ExamNumberTextBox" runat="server" />
<asp:DropDownList ID="CollegeDropDown" runat="server" />
<asp:DropDownList ID="ResearchDirectionDropDown" runat="server" />
<asp:DropDownList ID="Subject1DropDown" runat="server" />
<asp:DropDownList ID="Subject2DropDown" runat="server" />
<asp:ImageButton ID="cmdSaveExi" runat="server" AlternateText="返回" />
</form>
</body>
</html>
