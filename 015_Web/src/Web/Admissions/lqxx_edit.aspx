<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.lqxx_edit" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:TextBox ID="NameTextBox" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator11" runat="server" Visible="false" />
<asp:TextBox ID="PinyinTextBox" runat="server" />
<asp:DropDownList ID="GenderDropDown" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator12" runat="server" Visible="false" />
<asp:DropDownList ID="IdTypeDropDown" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator13" runat="server" Visible="false" />
<asp:TextBox ID="IdNumberTextBox" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator14" runat="server" Visible="false" />
<asp:DropDownList ID="EthnicityDropDown" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator15" runat="server" Visible="false" />
<asp:DropDownList ID="HouseholdDropDown" runat="server" />
<asp:DropDownList ID="PoliticalStatusDropDown" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator16" runat="server" Visible="false" />
<asp:DropDownList ID="ServiceStatusDropDown" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="保存" />
<asp:TextBox ID="BirthPlaceCodeTextBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator8" runat="server" Visible="false" />
<asp:TextBox ID="BirthPlaceTextBox" runat="server" />
<asp:TextBox ID="NativePlaceCodeTextBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator9" runat="server" Visible="false" />
<asp:TextBox ID="NativePlaceTextBox" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator18" runat="server" Visible="false" />
<asp:DropDownList ID="ExamSourceDropDown" runat="server" />
<asp:TextBox ID="HukouCodeTextBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator10" runat="server" Visible="false" />
<asp:TextBox ID="HukouTextBox" runat="server" />
<asp:TextBox ID="FileLocationCodeTextBox" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator1" runat="server" Visible="false" />
<asp:TextBox ID="FileLocationTextBox" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator2" runat="server" Visible="false" />
<asp:TextBox ID="FileUnitTextBox" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator3" runat="server" Visible="false" />
<asp:TextBox ID="FileUnitAddressTextBox" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="FileUnitPostalCodeTextBox" ErrorMessage="请正确输入邮政编码!" ValidationExpression="\d{6}" />
<asp:TextBox ID="FileUnitPostalCodeTextBox" runat="server" />
<asp:DropDownList ID="ApplyCollegeDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="ApplyMajorDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="TutorDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="ResearchDirectionDropDown" runat="server" />
<asp:DropDownList ID="ApplyCategoryDropDown" runat="server" />
<asp:DropDownList ID="ExamMethodDropDown" runat="server" />
<asp:DropDownList ID="PlanDropDown" runat="server" />
<asp:TextBox ID="DegreeUnitTextBox" runat="server" />
<asp:TextBox ID="BachelorUnitCodeTextBox" runat="server" />
<asp:TextBox ID="BachelorUnitTextBox" runat="server" />
<asp:TextBox ID="BachelorMajorCodeTextBox" runat="server" />
<asp:TextBox ID="BachelorMajorTextBox" runat="server" />
<igtxt:WebDateTimeEdit ID="BachelorDateEdit" runat="server" />
<asp:TextBox ID="BachelorCertificateTextBox" runat="server" />
<asp:TextBox ID="GraduateUnitCodeTextBox" runat="server" />
<asp:TextBox ID="GraduateUnitTextBox" runat="server" />
<asp:TextBox ID="GraduateMajorCodeTextBox" runat="server" />
<asp:TextBox ID="GraduateMajorTextBox" runat="server" />
<igtxt:WebDateTimeEdit ID="GraduateDateEdit" runat="server" />
<asp:TextBox ID="GraduateCertificateTextBox" runat="server" />
<asp:DropDownList ID="EducationTypeDropDown" runat="server" />
<asp:TextBox ID="MasterUnitCodeTextBox" runat="server" />
<asp:TextBox ID="MasterUnitTextBox" runat="server" />
<asp:TextBox ID="MasterMajorCodeTextBox" runat="server" />
<asp:TextBox ID="MasterMajorTextBox" runat="server" />
<igtxt:WebDateTimeEdit ID="MasterDateEdit" runat="server" />
<asp:TextBox ID="MasterCertificateTextBox" runat="server" />
<asp:TextBox ID="MasterGraduateUnitCodeTextBox" runat="server" />
<asp:TextBox ID="MasterGraduateUnitTextBox" runat="server" />
<asp:TextBox ID="MasterGraduateMajorCodeTextBox" runat="server" />
<asp:TextBox ID="MasterGraduateMajorTextBox" runat="server" />
<igtxt:WebDateTimeEdit ID="MasterGraduateDateEdit" runat="server" />
<asp:TextBox ID="MasterGraduateCertificateTextBox" runat="server" />
<asp:TextBox ID="DegreeCodeTextBox" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator4" runat="server" Visible="false" />
<asp:TextBox ID="DegreeTextBox" runat="server" />
<asp:DropDownList ID="EducationLevelDropDown" runat="server" />
<asp:TextBox ID="RegistrationNumberTextBox" runat="server" />
<igtxt:WebDateTimeEdit ID="BirthDateEdit" runat="server" />
<asp:TextBox ID="AddressTextBox" runat="server" />
<asp:TextBox ID="PostalCodeTextBox" runat="server" />
<asp:TextBox ID="PhoneTextBox" runat="server" />
<asp:TextBox ID="MobileTextBox" runat="server" />
<asp:DropDownList ID="AdmissionCategoryDropDown" runat="server" />
<asp:DropDownList ID="AdmissionMajorDropDown" runat="server" />
<asp:DropDownList ID="ScholarshipDropDown" runat="server" />
<asp:DropDownList ID="AdmissionCollegeDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="AdmissionTutorDropDown" runat="server" />
<asp:ImageButton ID="cmdSaveExi" runat="server" AlternateText="返回" />
</form>
</body>
</html>
