<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.Lrtjks_Edit" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
报名点 <asp:DropDownList ID="RegistrationCodeList" runat="server" />
报考专业 <asp:DropDownList ID="AdmissionMajorList" runat="server" />
姓名 <asp:TextBox ID="NameBox" runat="server" />
姓名拼音 <asp:TextBox ID="PinyinNameBox" runat="server" />
性别 <asp:DropDownList ID="GenderList" runat="server"><asp:ListItem Value="1">男</asp:ListItem><asp:ListItem Value="2">女</asp:ListItem></asp:DropDownList>
出生日期 <asp:TextBox ID="BirthDateBox" runat="server" />
证件类型 <asp:DropDownList ID="IdTypeList" runat="server" />
证件号码 <asp:TextBox ID="IdNumberBox" runat="server" />
民族 <asp:DropDownList ID="EthnicityList" runat="server" />
婚否 <asp:DropDownList ID="HouseholdTypeList" runat="server"><asp:ListItem Value="0">未婚</asp:ListItem><asp:ListItem Value="1">已婚</asp:ListItem></asp:DropDownList>
政治面貌 <asp:DropDownList ID="PoliticalStatusList" runat="server" />
学历 <asp:DropDownList ID="EducationLevelList" runat="server" />
学位 <asp:DropDownList ID="DegreeList" runat="server" />
现役军人 <asp:DropDownList ID="ServiceMemberList" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">军队在职干部</asp:ListItem><asp:ListItem Value="2">军校学员</asp:ListItem></asp:DropDownList>
考生来源 <asp:DropDownList ID="ExamSourceList" runat="server" />
考试方式 <asp:DropDownList ID="ExamMethodList" runat="server" />
报考类别 <asp:DropDownList ID="AdmissionCategoryList" runat="server" />
毕业单位 <asp:DropDownList ID="GraduationCollegeList" runat="server" />
毕业专业 <asp:TextBox ID="GraduationMajorBox" runat="server" />
毕业年月 <asp:TextBox ID="GraduationDateBox" runat="server" />
户口所在地详细地址 <asp:TextBox ID="RegisteredAddressBox" runat="server" />
出生地 <asp:DropDownList ID="BirthProvinceList" runat="server" />
出生地详细地址 <asp:TextBox ID="BirthPlaceBox" runat="server" />
档案所在单位省市 <asp:DropDownList ID="drpdass" runat="server" />
档案所在单位 <asp:TextBox ID="ArchiveUnitBox" runat="server" />
档案所在单位邮政编码 <asp:TextBox ID="ArchivePostalCodeBox" runat="server" />
档案所在单位地址 <asp:TextBox ID="ArchiveAddressBox" runat="server" />
学习与工作单位 <asp:TextBox ID="WorkUnitBox" runat="server" />
通讯地址 <asp:TextBox ID="MailingAddressBox" runat="server" />
邮政编码 <asp:TextBox ID="PostalCodeBox" runat="server" />
联系电话 <asp:TextBox ID="PhoneBox" runat="server" />
奖励处分 <asp:TextBox ID="RewardPunishmentBox" runat="server" />
备用信息 <asp:TextBox ID="RemarkBox" runat="server" />
外国语 <asp:DropDownList ID="ForeignLanguageList" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="保存" />
电子信箱 <asp:TextBox ID="txtemail" runat="server" />
政治理论 <asp:DropDownList ID="PoliticalTheoryList" runat="server" />
报名号 <asp:TextBox ID="RegistrationNoBox" runat="server" />
调剂单位 <asp:DropDownList ID="SubmitUnitList" runat="server" />
户口所在地 <asp:DropDownList ID="HouseholdCityList" runat="server" />
报考单位 <asp:DropDownList ID="AdmissionUnitList" runat="server" />
政治理论成绩 <asp:TextBox ID="PoliticalScoreBox" runat="server" />
外国语成绩 <asp:TextBox ID="ForeignLanguageScoreBox" runat="server" />
业务课一成绩 <asp:TextBox ID="Subject1ScoreBox" runat="server" />
业务课二成绩 <asp:TextBox ID="Subject2ScoreBox" runat="server" />
总分 <asp:TextBox ID="TotalScoreBox" runat="server" />
附加信息 <asp:TextBox ID="ExtraInfoBox" runat="server" />
调剂专业 <asp:DropDownList ID="SubmitMajorList" runat="server" AutoPostBack="true" />
调剂研究方向 <asp:DropDownList ID="SubmitDirectionList" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" Visible="false" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" Visible="false" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator23" runat="server" Visible="false" />
调剂院系 <asp:DropDownList ID="SubmitCollegeList" runat="server" AutoPostBack="true" />
考生编号 <asp:TextBox ID="ExamineeNoBox" runat="server" />
业务课一名称 <asp:TextBox ID="Subject1NameBox" runat="server" />
业务课二名称 <asp:TextBox ID="Subject2NameBox" runat="server" />
学历证书编号 <asp:TextBox ID="EducationCertNoBox" runat="server" />
学位证书编号 <asp:TextBox ID="DegreeCertNoBox" runat="server" />
籍贯所在地 <asp:DropDownList ID="NativePlaceList" runat="server" />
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
