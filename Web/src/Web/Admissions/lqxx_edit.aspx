<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.lqxx_edit" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
姓名 <asp:TextBox ID="NameTextBox" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator11" runat="server" Visible="false" />
姓名拼音 <asp:TextBox ID="PinyinTextBox" runat="server" />
性别 <asp:DropDownList ID="GenderDropDown" runat="server"><asp:ListItem Value="1">男</asp:ListItem><asp:ListItem Value="2">女</asp:ListItem></asp:DropDownList>
<asp:RequiredFieldValidator ID="Requiredfieldvalidator12" runat="server" Visible="false" />
证件类型 <asp:DropDownList ID="IdTypeDropDown" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator13" runat="server" Visible="false" />
证件号码 <asp:TextBox ID="IdNumberTextBox" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator14" runat="server" Visible="false" />
民族 <asp:DropDownList ID="EthnicityDropDown" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator15" runat="server" Visible="false" />
婚否 <asp:DropDownList ID="HouseholdDropDown" runat="server"><asp:ListItem Value="0">未婚</asp:ListItem><asp:ListItem Value="1">已婚</asp:ListItem></asp:DropDownList>
政治面貌 <asp:DropDownList ID="PoliticalStatusDropDown" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator16" runat="server" Visible="false" />
现役军人 <asp:DropDownList ID="ServiceStatusDropDown" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">军队在职干部</asp:ListItem><asp:ListItem Value="2">军校学员</asp:ListItem></asp:DropDownList>
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="保存" />
出生地代码 <asp:TextBox ID="BirthPlaceCodeTextBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator8" runat="server" Visible="false" />
出生地 <asp:TextBox ID="BirthPlaceTextBox" runat="server" />
籍贯代码 <asp:TextBox ID="NativePlaceCodeTextBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator9" runat="server" Visible="false" />
籍贯 <asp:TextBox ID="NativePlaceTextBox" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator18" runat="server" Visible="false" />
考生来源 <asp:DropDownList ID="ExamSourceDropDown" runat="server" />
户口所在地代码 <asp:TextBox ID="HukouCodeTextBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator10" runat="server" Visible="false" />
户口所在地 <asp:TextBox ID="HukouTextBox" runat="server" />
档案所在地代码 <asp:TextBox ID="FileLocationCodeTextBox" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator1" runat="server" Visible="false" />
档案所在地 <asp:TextBox ID="FileLocationTextBox" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator2" runat="server" Visible="false" />
档案所在单位 <asp:TextBox ID="FileUnitTextBox" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator3" runat="server" Visible="false" />
档案所在单位地址 <asp:TextBox ID="FileUnitAddressTextBox" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="FileUnitPostalCodeTextBox" ErrorMessage="请正确输入邮政编码!" ValidationExpression="\d{6}" />
档案所在单位邮政编码 <asp:TextBox ID="FileUnitPostalCodeTextBox" runat="server" />
报考院系 <asp:DropDownList ID="ApplyCollegeDropDown" runat="server" AutoPostBack="true" />
报考专业 <asp:DropDownList ID="ApplyMajorDropDown" runat="server" AutoPostBack="true" />
报考博导 <asp:DropDownList ID="TutorDropDown" runat="server" AutoPostBack="true" />
研究方向 <asp:DropDownList ID="ResearchDirectionDropDown" runat="server" />
报考类别 <asp:DropDownList ID="ApplyCategoryDropDown" runat="server" />
考试方式 <asp:DropDownList ID="ExamMethodDropDown" runat="server" />
专项计划 <asp:DropDownList ID="PlanDropDown" runat="server" />
定向委培单位 <asp:TextBox ID="DegreeUnitTextBox" runat="server" />
获学士学位单位代码 <asp:TextBox ID="BachelorUnitCodeTextBox" runat="server" />
获学士学位单位 <asp:TextBox ID="BachelorUnitTextBox" runat="server" />
获学士学位专业代码 <asp:TextBox ID="BachelorMajorCodeTextBox" runat="server" />
获学士学位专业 <asp:TextBox ID="BachelorMajorTextBox" runat="server" />
获学士学位年月 <igtxt:WebDateTimeEdit ID="BachelorDateEdit" runat="server" />
学士学位证书编号 <asp:TextBox ID="BachelorCertificateTextBox" runat="server" />
本科毕业单位代码 <asp:TextBox ID="GraduateUnitCodeTextBox" runat="server" />
本科毕业单位 <asp:TextBox ID="GraduateUnitTextBox" runat="server" />
本科毕业专业代码 <asp:TextBox ID="GraduateMajorCodeTextBox" runat="server" />
本科毕业专业 <asp:TextBox ID="GraduateMajorTextBox" runat="server" />
本科毕业年月 <igtxt:WebDateTimeEdit ID="GraduateDateEdit" runat="server" />
本科毕业证书编号 <asp:TextBox ID="GraduateCertificateTextBox" runat="server" />
取得本科学历的学习形式 <asp:DropDownList ID="EducationTypeDropDown" runat="server" />
获硕士学位单位代码 <asp:TextBox ID="MasterUnitCodeTextBox" runat="server" />
获硕士学位单位 <asp:TextBox ID="MasterUnitTextBox" runat="server" />
获硕士学位专业代码 <asp:TextBox ID="MasterMajorCodeTextBox" runat="server" />
获硕士学位专业 <asp:TextBox ID="MasterMajorTextBox" runat="server" />
获硕士学位年月 <igtxt:WebDateTimeEdit ID="MasterDateEdit" runat="server" />
硕士学位证书编号 <asp:TextBox ID="MasterCertificateTextBox" runat="server" />
硕士毕业单位代码 <asp:TextBox ID="MasterGraduateUnitCodeTextBox" runat="server" />
硕士毕业单位 <asp:TextBox ID="MasterGraduateUnitTextBox" runat="server" />
硕士毕业专业代码 <asp:TextBox ID="MasterGraduateMajorCodeTextBox" runat="server" />
硕士毕业专业 <asp:TextBox ID="MasterGraduateMajorTextBox" runat="server" />
硕士毕业年月 <igtxt:WebDateTimeEdit ID="MasterGraduateDateEdit" runat="server" />
硕士毕业证书编号 <asp:TextBox ID="MasterGraduateCertificateTextBox" runat="server" />
最后学位代码 <asp:TextBox ID="DegreeCodeTextBox" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator4" runat="server" Visible="false" />
最后学位 <asp:TextBox ID="DegreeTextBox" runat="server" />
最后学历 <asp:DropDownList ID="EducationLevelDropDown" runat="server" />
在校生注册学号 <asp:TextBox ID="RegistrationNumberTextBox" runat="server" />
出生日期 <igtxt:WebDateTimeEdit ID="BirthDateEdit" runat="server" />
通讯地址 <asp:TextBox ID="AddressTextBox" runat="server" />
邮政编码 <asp:TextBox ID="PostalCodeTextBox" runat="server" />
联系电话 <asp:TextBox ID="PhoneTextBox" runat="server" />
移动电话 <asp:TextBox ID="MobileTextBox" runat="server" />
录取类别 <asp:DropDownList ID="AdmissionCategoryDropDown" runat="server" />
录取专业 <asp:DropDownList ID="AdmissionMajorDropDown" runat="server" AutoPostBack="true" />
奖学金 <asp:DropDownList ID="ScholarshipDropDown" runat="server" />
录取院系 <asp:DropDownList ID="AdmissionCollegeDropDown" runat="server" AutoPostBack="true" />
录取导师 <asp:DropDownList ID="AdmissionTutorDropDown" runat="server" />
<asp:ImageButton ID="cmdSaveExi" runat="server" AlternateText="返回" />
</form>
</body>
</html>
