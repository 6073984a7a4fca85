<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.bmgladd_ss" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DropDownList ID="DepartmentList" runat="server" />
<asp:DropDownList ID="MajorList" runat="server" AutoPostBack="true" />
<asp:TextBox ID="NameBox" runat="server" />
<asp:TextBox ID="PinyinBox" runat="server" />
<asp:DropDownList ID="GenderList" runat="server"><asp:ListItem Value="1">男</asp:ListItem><asp:ListItem Value="2">女</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="BirthDateBox" runat="server" />
<asp:DropDownList ID="IdTypeList" runat="server" />
<asp:TextBox ID="IdNumberBox" runat="server" />
<asp:DropDownList ID="EthnicList" runat="server" />
<asp:DropDownList ID="HukouList" runat="server"><asp:ListItem Value="0">未婚</asp:ListItem><asp:ListItem Value="1">已婚</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="PoliticalStatusList" runat="server" />
<asp:DropDownList ID="EducationList" runat="server" />
<asp:DropDownList ID="DegreeList" runat="server" />
<asp:DropDownList ID="ServiceStatusList" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">军队在职干部</asp:ListItem><asp:ListItem Value="2">军校学员</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="ExamSourceList" runat="server" />
<asp:DropDownList ID="ExamModeList" runat="server" />
<asp:DropDownList ID="ApplicantTypeList" runat="server" />
<asp:DropDownList ID="GraduateSchoolList" runat="server" />
<asp:TextBox ID="GraduateMajorBox" runat="server" />
<asp:TextBox ID="GraduationDateBox" runat="server" />
<asp:TextBox ID="DegreeCertNoBox" runat="server" />
<asp:TextBox ID="RegisteredAddressBox" runat="server" />
<asp:DropDownList ID="BirthProvinceList" runat="server" />
<asp:TextBox ID="BirthPlaceBox" runat="server" />
<asp:DropDownList ID="drpdass" runat="server" />
<asp:TextBox ID="ArchiveUnitBox" runat="server" />
<asp:TextBox ID="ArchivePostcodeBox" runat="server" />
<asp:TextBox ID="ArchiveAddressBox" runat="server" />
<asp:TextBox ID="ExamUnitBox" runat="server" />
<asp:TextBox ID="MailingAddressBox" runat="server" />
<asp:TextBox ID="PostcodeBox" runat="server" />
<asp:TextBox ID="PhoneBox" runat="server" />
<asp:TextBox ID="RewardRecordBox" runat="server" />
<asp:TextBox ID="RemarkBox" runat="server" />
<asp:DropDownList ID="ForeignLangExam1List" runat="server" />
<asp:DropDownList ID="PostExamList" runat="server" />
<asp:DropDownList ID="ForeignLangExam2List" runat="server" />
<asp:TextBox ID="SupplementBox" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="保存" />
<asp:TextBox ID="txtemail" runat="server" />
<asp:DropDownList ID="ExamSubjectList" runat="server" />
<asp:TextBox ID="RegistrationNoBox" runat="server" />
<asp:DropDownList ID="HukouProvinceList" runat="server" />
<asp:DropDownList ID="NativePlaceList" runat="server" />
<asp:TextBox ID="ExamSubjectScoreBox" runat="server" />
<asp:TextBox ID="PostScoreBox" runat="server" />
<asp:TextBox ID="ForeignLang1ScoreBox" runat="server" />
<asp:TextBox ID="ForeignLang2ScoreBox" runat="server" />
<asp:TextBox ID="TotalScoreBox" runat="server" />
<asp:TextBox ID="ReservedInfoBox" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" Visible="false" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" Visible="false" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" Visible="false" />
<asp:Label ID="SubmittedExamNoLabel" runat="server" />
<asp:DropDownList ID="ResearchDirectionList" runat="server" />
<asp:TextBox ID="ExamNoBox" runat="server" />
<asp:DropDownList ID="AdmissionSchoolList" runat="server" AutoPostBack="true" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator1" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator4" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator2" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator3" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator8" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator11" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator12" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator13" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator14" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator15" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator16" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator17" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator18" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator23" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator19" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator20" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator21" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator22" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator24" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator25" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator26" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator27" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator28" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator29" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator30" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator31" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator32" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator33" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator34" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator35" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator37" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator36" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator38" runat="server" Visible="false" />
<asp:TextBox ID="EducationCertNoBox" runat="server" />
<asp:DropDownList ID="StudyFormList" runat="server" />
<asp:TextBox ID="TitleSerialNoBox" runat="server" />
<asp:TextBox ID="DegreeReviewUnitBox" runat="server" />
<asp:DropDownList ID="DegreeReviewProvinceList" runat="server" />
<asp:TextBox ID="MobilePhoneBox" runat="server" />
<asp:ImageButton ID="cmdSaveExi" runat="server" AlternateText="返回" />
</form>
</body>
</html>
