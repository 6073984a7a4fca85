<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.bmgledit_bs" %>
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
现役军人 <asp:DropDownList ID="ActiveServiceDropDown" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">军队在职干部</asp:ListItem><asp:ListItem Value="2">军校学员</asp:ListItem></asp:DropDownList>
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
档案所在地代码 <asp:TextBox ID="FileCodeTextBox" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator1" runat="server" Visible="false" />
档案所在地 <asp:TextBox ID="FileLocationTextBox" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator2" runat="server" Visible="false" />
档案所在单位 <asp:TextBox ID="FileUnitTextBox" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator3" runat="server" Visible="false" />
档案所在单位地址 <asp:TextBox ID="FileUnitAddressTextBox" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="FileUnitPostcodeTextBox" ErrorMessage="请正确输入邮政编码!" ValidationExpression="\d{6}" />
档案所在单位邮政编码 <asp:TextBox ID="FileUnitPostcodeTextBox" runat="server" />
报考院系所 <asp:DropDownList ID="UndergradCollegeDropDown" runat="server" AutoPostBack="true" />
报考专业 <asp:DropDownList ID="UndergradMajorDropDown" runat="server" AutoPostBack="true" />
导师 <asp:DropDownList ID="TutorDropDown" runat="server" AutoPostBack="true" />
研究方向 <asp:DropDownList ID="ResearchDirectionDropDown" runat="server" />
报考类别 <asp:DropDownList ID="AdmissionTypeDropDown" runat="server" />
考试方式 <asp:DropDownList ID="ExamMethodDropDown" runat="server" />
专项计划 <asp:DropDownList ID="SpecialPlanDropDown" runat="server" />
定向委培单位 <asp:TextBox ID="DegreeUnitTextBox" runat="server" />
学士学位单位代码 <asp:TextBox ID="UndergradDegreeUnitCodeTextBox" runat="server" />
学士学位单位 <asp:TextBox ID="UndergradDegreeUnitTextBox" runat="server" />
学士学位专业代码 <asp:TextBox ID="UndergradMajorCodeTextBox" runat="server" />
学士学位专业 <asp:TextBox ID="UndergradMajorTextBox" runat="server" />
学士学位年月 <igtxt:WebDateTimeEdit ID="UndergradDegreeDate" runat="server" />
学士学位证书编号 <asp:TextBox ID="UndergradCertNumberTextBox" runat="server" />
本科毕业单位代码 <asp:TextBox ID="UndergradGradUnitCodeTextBox" runat="server" />
本科毕业单位 <asp:TextBox ID="UndergradGradUnitTextBox" runat="server" />
本科毕业专业代码 <asp:TextBox ID="UndergradGradMajorCodeTextBox" runat="server" />
本科毕业专业 <asp:TextBox ID="UndergradGradMajorTextBox" runat="server" />
本科毕业年月 <igtxt:WebDateTimeEdit ID="UndergradGradDate" runat="server" />
本科毕业证书编号 <asp:TextBox ID="UndergradGradCertTextBox" runat="server" />
本科学习形式 <asp:DropDownList ID="UndergradEducationTypeDropDown" runat="server" />
硕士学位单位代码 <asp:TextBox ID="MasterDegreeUnitCodeTextBox" runat="server" />
硕士学位单位 <asp:TextBox ID="MasterDegreeUnitTextBox" runat="server" />
硕士学位专业代码 <asp:TextBox ID="MasterMajorCodeTextBox" runat="server" />
硕士学位专业 <asp:TextBox ID="MasterMajorTextBox" runat="server" />
硕士学位年月 <igtxt:WebDateTimeEdit ID="MasterDegreeDate" runat="server" />
硕士学位证书编号 <asp:TextBox ID="MasterCertNumberTextBox" runat="server" />
硕士毕业单位代码 <asp:TextBox ID="MasterGradUnitCodeTextBox" runat="server" />
硕士毕业单位 <asp:TextBox ID="MasterGradUnitTextBox" runat="server" />
硕士毕业专业代码 <asp:TextBox ID="MasterGradMajorCodeTextBox" runat="server" />
硕士毕业专业 <asp:TextBox ID="MasterGradMajorTextBox" runat="server" />
硕士毕业年月 <igtxt:WebDateTimeEdit ID="MasterGradDate" runat="server" />
硕士毕业证书编号 <asp:TextBox ID="MasterGradCertTextBox" runat="server" />
学位代码 <asp:TextBox ID="DegreeCodeTextBox" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator4" runat="server" Visible="false" />
学位 <asp:TextBox ID="DegreeTextBox" runat="server" />
学历 <asp:DropDownList ID="EducationLevelDropDown" runat="server" />
注册学号 <asp:TextBox ID="RegistrationNumberTextBox" runat="server" />
出生日期 <igtxt:WebDateTimeEdit ID="BirthDateEdit" runat="server" />
通讯地址 <asp:TextBox ID="AddressTextBox" runat="server" />
邮政编码 <asp:TextBox ID="PostcodeTextBox" runat="server" />
联系电话 <asp:TextBox ID="PhoneTextBox" runat="server" />
移动电话 <asp:TextBox ID="MobileTextBox" runat="server" />
<asp:ImageButton ID="cmdSaveExi" runat="server" AlternateText="返回" />
</form>
</body>
</html>
