<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.bmgledit_bs" %>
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
<asp:DropDownList ID="ActiveServiceDropDown" runat="server" />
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
<asp:TextBox ID="FileCodeTextBox" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator1" runat="server" Visible="false" />
<asp:TextBox ID="FileLocationTextBox" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator2" runat="server" Visible="false" />
<asp:TextBox ID="FileUnitTextBox" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator3" runat="server" Visible="false" />
<asp:TextBox ID="FileUnitAddressTextBox" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="FileUnitPostcodeTextBox" ErrorMessage="请正确输入邮政编码!" ValidationExpression="\d{6}" />
<asp:TextBox ID="FileUnitPostcodeTextBox" runat="server" />
<asp:DropDownList ID="UndergradCollegeDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="UndergradMajorDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="TutorDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="ResearchDirectionDropDown" runat="server" />
<asp:DropDownList ID="AdmissionTypeDropDown" runat="server" />
<asp:DropDownList ID="ExamMethodDropDown" runat="server" />
<asp:DropDownList ID="SpecialPlanDropDown" runat="server" />
<asp:TextBox ID="DegreeUnitTextBox" runat="server" />
<asp:TextBox ID="UndergradDegreeUnitCodeTextBox" runat="server" />
<asp:TextBox ID="UndergradDegreeUnitTextBox" runat="server" />
<asp:TextBox ID="UndergradMajorCodeTextBox" runat="server" />
<asp:TextBox ID="UndergradMajorTextBox" runat="server" />
<igtxt:WebDateTimeEdit ID="UndergradDegreeDate" runat="server" />
<asp:TextBox ID="UndergradCertNumberTextBox" runat="server" />
<asp:TextBox ID="UndergradGradUnitCodeTextBox" runat="server" />
<asp:TextBox ID="UndergradGradUnitTextBox" runat="server" />
<asp:TextBox ID="UndergradGradMajorCodeTextBox" runat="server" />
<asp:TextBox ID="UndergradGradMajorTextBox" runat="server" />
<igtxt:WebDateTimeEdit ID="UndergradGradDate" runat="server" />
<asp:TextBox ID="UndergradGradCertTextBox" runat="server" />
<asp:DropDownList ID="UndergradEducationTypeDropDown" runat="server" />
<asp:TextBox ID="MasterDegreeUnitCodeTextBox" runat="server" />
<asp:TextBox ID="MasterDegreeUnitTextBox" runat="server" />
<asp:TextBox ID="MasterMajorCodeTextBox" runat="server" />
<asp:TextBox ID="MasterMajorTextBox" runat="server" />
<igtxt:WebDateTimeEdit ID="MasterDegreeDate" runat="server" />
<asp:TextBox ID="MasterCertNumberTextBox" runat="server" />
<asp:TextBox ID="MasterGradUnitCodeTextBox" runat="server" />
<asp:TextBox ID="MasterGradUnitTextBox" runat="server" />
<asp:TextBox ID="MasterGradMajorCodeTextBox" runat="server" />
<asp:TextBox ID="MasterGradMajorTextBox" runat="server" />
<igtxt:WebDateTimeEdit ID="MasterGradDate" runat="server" />
<asp:TextBox ID="MasterGradCertTextBox" runat="server" />
<asp:TextBox ID="DegreeCodeTextBox" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator4" runat="server" Visible="false" />
<asp:TextBox ID="DegreeTextBox" runat="server" />
<asp:DropDownList ID="EducationLevelDropDown" runat="server" />
<asp:TextBox ID="RegistrationNumberTextBox" runat="server" />
<igtxt:WebDateTimeEdit ID="BirthDateEdit" runat="server" />
<asp:TextBox ID="AddressTextBox" runat="server" />
<asp:TextBox ID="PostcodeTextBox" runat="server" />
<asp:TextBox ID="PhoneTextBox" runat="server" />
<asp:TextBox ID="MobileTextBox" runat="server" />
<asp:ImageButton ID="cmdSaveExi" runat="server" AlternateText="返回" />
</form>
</body>
</html>
