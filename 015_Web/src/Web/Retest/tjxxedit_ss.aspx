<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.tjxxedit_ss" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DropDownList ID="DepartmentList" runat="server" />
<asp:DropDownList ID="MajorList" runat="server" />
<asp:TextBox ID="NameBox" runat="server" />
<asp:TextBox ID="PinyinBox" runat="server" />
<asp:DropDownList ID="GenderList" runat="server" />
<asp:TextBox ID="BirthDateBox" runat="server" />
<asp:DropDownList ID="IdTypeList" runat="server" />
<asp:TextBox ID="IdNumberBox" runat="server" />
<asp:DropDownList ID="EthnicityList" runat="server" />
<asp:DropDownList ID="HukouList" runat="server" />
<asp:DropDownList ID="PoliticalStatusList" runat="server" />
<asp:DropDownList ID="EducationList" runat="server" />
<asp:DropDownList ID="DegreeList" runat="server" />
<asp:DropDownList ID="SpecialGroupList" runat="server" />
<asp:DropDownList ID="SourceList" runat="server" />
<asp:DropDownList ID="ExamTypeList" runat="server" />
<asp:DropDownList ID="ApplicantCategoryList" runat="server" />
<asp:DropDownList ID="GraduateCollegeList" runat="server" />
<asp:TextBox ID="GraduateMajorBox" runat="server" />
<asp:TextBox ID="GraduationDateBox" runat="server" />
<asp:TextBox ID="EducationCertNoBox" runat="server" />
<asp:TextBox ID="DegreeCertNoBox" runat="server" />
<asp:TextBox ID="HukouAddressBox" runat="server" />
<asp:DropDownList ID="BirthProvinceList" runat="server" />
<asp:TextBox ID="BirthAddressBox" runat="server" />
<asp:DropDownList ID="drpdass" runat="server" />
<asp:TextBox ID="ArchiveUnitBox" runat="server" />
<asp:TextBox ID="ArchivePostcodeBox" runat="server" />
<asp:TextBox ID="ArchiveAddressBox" runat="server" />
<asp:TextBox ID="WorkUnitBox" runat="server" />
<asp:TextBox ID="MailingAddressBox" runat="server" />
<asp:TextBox ID="PostcodeBox" runat="server" />
<asp:TextBox ID="PhoneBox" runat="server" />
<asp:TextBox ID="RewardsBox" runat="server" />
<asp:TextBox ID="RemarksBox" runat="server" />
<asp:DropDownList ID="ForeignLanguageList" runat="server" />
<asp:TextBox ID="PersonalNoteBox" runat="server" />
<asp:TextBox ID="txtemail" runat="server" />
<asp:DropDownList ID="PoliticsExamList" runat="server" />
<asp:TextBox ID="DepartmentNoBox" runat="server" />
<asp:DropDownList ID="SubmitCollegeList" runat="server" />
<asp:DropDownList ID="HukouDistrictList" runat="server" />
<asp:DropDownList ID="NativePlaceList" runat="server" />
<asp:DropDownList ID="ApplyCollegeList" runat="server" />
<asp:TextBox ID="PoliticsScoreBox" runat="server" />
<asp:TextBox ID="ForeignScoreBox" runat="server" />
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
<asp:DropDownList ID="SubmitCollegeSelectList" runat="server" AutoPostBack="true" />
<asp:TextBox ID="ExamNoBox" runat="server" />
<asp:ImageButton ID="cmdSaveExi" runat="server" AlternateText="返回" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="保存" />
<asp:Label ID="MessageLabel" runat="server" />
<asp:Label ID="SubmitExamNoLabel" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" Visible="false" />
<table><tr id="NoticeRow" runat="server"></tr></table>
<table><tr><td id="NoticeCell" runat="server"></td></tr></table>
<asp:RequiredFieldValidator ID="RequiredFieldValidator7" runat="server" Visible="false" />
<table id="FormTable" runat="server"></table>
<table id="ReadOnlyTable" runat="server"></table>
<asp:TextBox ID="Subject1NameBox" runat="server" />
<asp:TextBox ID="Subject2NameBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator9" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator10" runat="server" Visible="false" />
</form>
</body>
</html>
