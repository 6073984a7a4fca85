<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.RegistrationEditPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
报名点 <asp:DropDownList ID="DepartmentDropDown" runat="server" />
报考专业 <asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
姓名 <asp:TextBox ID="NameTextBox" runat="server" />
姓名拼音 <asp:TextBox ID="PinyinTextBox" runat="server" />
性别 <asp:DropDownList ID="GenderDropDown" runat="server"><asp:ListItem Value="1">男</asp:ListItem><asp:ListItem Value="2">女</asp:ListItem></asp:DropDownList>
出生日期 <asp:TextBox ID="BirthDateTextBox" runat="server" />
证件类型 <asp:DropDownList ID="IdTypeDropDown" runat="server" />
证件号码 <asp:TextBox ID="IdNumberTextBox" runat="server" />
民族 <asp:DropDownList ID="EthnicityDropDown" runat="server" />
婚否 <asp:DropDownList ID="HukouTypeDropDown" runat="server"><asp:ListItem Value="0">未婚</asp:ListItem><asp:ListItem Value="1">已婚</asp:ListItem></asp:DropDownList>
政治面貌 <asp:DropDownList ID="PoliticalStatusDropDown" runat="server" />
学历 <asp:DropDownList ID="EducationDropDown" runat="server" />
学位 <asp:DropDownList ID="DegreeDropDown" runat="server" />
现役军人 <asp:DropDownList ID="ServiceStatusDropDown" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">军队在职干部</asp:ListItem><asp:ListItem Value="2">军校学员</asp:ListItem></asp:DropDownList>
考生来源 <asp:DropDownList ID="ExamSourceDropDown" runat="server" />
考试方式 <asp:DropDownList ID="ExamTypeDropDown" runat="server" />
报考类别 <asp:DropDownList ID="ApplicantCategoryDropDown" runat="server" />
毕业单位 <asp:DropDownList ID="GraduateCollegeDropDown" runat="server" />
毕业专业 <asp:TextBox ID="GraduateMajorTextBox" runat="server" />
毕业年月 <asp:TextBox ID="GraduationDateTextBox" runat="server" />
学历证书编号 <asp:TextBox ID="EducationCertificateTextBox" runat="server" />
学位证书编号 <asp:TextBox ID="DegreeCertificateTextBox" runat="server" />
户口所在地详细地址 <asp:TextBox ID="RegisteredAddressTextBox" runat="server" />
出生地 <asp:DropDownList ID="BirthProvinceDropDown" runat="server" />
出生地详细地址 <asp:TextBox ID="BirthPlaceTextBox" runat="server" />
档案所在单位省市 <asp:DropDownList ID="drpdass" runat="server" />
档案所在单位 <asp:TextBox ID="ArchiveUnitTextBox" runat="server" />
档案所在单位邮政编码 <asp:TextBox ID="ArchivePostalCodeTextBox" runat="server" />
档案所在单位地址 <asp:TextBox ID="ArchiveAddressTextBox" runat="server" />
学习与工作单位 <asp:TextBox ID="WorkUnitTextBox" runat="server" />
通讯地址 <asp:TextBox ID="MailingAddressTextBox" runat="server" AutoPostBack="true" />
邮政编码 <asp:TextBox ID="PostalCodeTextBox" runat="server" />
联系电话 <asp:TextBox ID="PhoneTextBox" runat="server" />
奖励处分 <asp:TextBox ID="AwardsTextBox" runat="server" />
备用信息 <asp:TextBox ID="RemarksTextBox" runat="server" />
外国语 <asp:DropDownList ID="ForeignLanguageDropDown" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="保存" />
电子信箱 <asp:TextBox ID="txtemail" runat="server" />
政治理论 <asp:DropDownList ID="FirstSubjectDropDown" runat="server" />
报名号 <asp:TextBox ID="RegistrationNumberTextBox" runat="server" />
户口所在地 <asp:DropDownList ID="HukouProvinceDropDown" runat="server" />
籍贯所在地 <asp:DropDownList ID="NativeProvinceDropDown" runat="server" />
政治理论成绩 <asp:TextBox ID="FirstSubjectScoreTextBox" runat="server" />
外国语成绩 <asp:TextBox ID="ForeignLanguageScoreTextBox" runat="server" />
业务课一成绩 <asp:TextBox ID="Subject1ScoreTextBox" runat="server" />
业务课二成绩 <asp:TextBox ID="Subject2ScoreTextBox" runat="server" />
总分 <asp:TextBox ID="TotalScoreTextBox" runat="server" />
附加信息 <asp:TextBox ID="ExamMajorInfoTextBox" runat="server" />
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
考生编号 <asp:TextBox ID="ExamNumberTextBox" runat="server" />
院系所 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
研究方向 <asp:DropDownList ID="ResearchDirectionDropDown" runat="server" />
业务课一 <asp:DropDownList ID="Subject1DropDown" runat="server" />
业务课二 <asp:DropDownList ID="Subject2DropDown" runat="server" />
<asp:ImageButton ID="cmdSaveExi" runat="server" AlternateText="返回" />
</form>
</body>
</html>
