<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.register" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
报名点 <asp:DropDownList ID="DepartmentList" runat="server" />
报考专业 <asp:DropDownList ID="UndergraduateMajorList" runat="server" />
姓名 <asp:TextBox ID="NameBox" runat="server" />
姓名拼音 <asp:TextBox ID="PinyinBox" runat="server" />
性别 <asp:DropDownList ID="GenderList" runat="server"><asp:ListItem Value="1">男</asp:ListItem><asp:ListItem Value="2">女</asp:ListItem></asp:DropDownList>
出生日期 <asp:TextBox ID="BirthDateBox" runat="server" />
证件类型 <asp:DropDownList ID="IdTypeList" runat="server" />
证件号码 <asp:TextBox ID="IdNumberBox" runat="server" />
民族 <asp:DropDownList ID="EthnicityList" runat="server" />
婚否 <asp:DropDownList ID="HouseholdTypeList" runat="server"><asp:ListItem Value="0">未婚</asp:ListItem><asp:ListItem Value="1">已婚</asp:ListItem></asp:DropDownList>
政治面貌 <asp:DropDownList ID="PoliticalStatusList" runat="server" />
学历 <asp:DropDownList ID="EducationList" runat="server" />
学位 <asp:DropDownList ID="DegreeList" runat="server" />
现役军人 <asp:DropDownList ID="ServiceTypeList" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">军队在职干部</asp:ListItem><asp:ListItem Value="2">军校学员</asp:ListItem></asp:DropDownList>
考生来源 <asp:DropDownList ID="ExamSourceList" runat="server" />
考试方式 <asp:DropDownList ID="ExamMethodList" runat="server" />
报考类别 <asp:DropDownList ID="AdmissionCategoryList" runat="server" />
毕业单位 <asp:DropDownList ID="GraduateCollegeList" runat="server" />
毕业专业 <asp:TextBox ID="GraduateMajorBox" runat="server" />
毕业年月 <asp:TextBox ID="GraduationDateBox" runat="server" />
学历证书编号 <asp:TextBox ID="EducationCertNoBox" runat="server" />
学位证书编号 <asp:TextBox ID="DegreeCertNoBox" runat="server" />
户口所在地详细地址 <asp:TextBox ID="RegisteredAddressBox" runat="server" />
出生地 <asp:DropDownList ID="BirthProvinceList" runat="server" />
出生地详细地址 <asp:TextBox ID="BirthPlaceBox" runat="server" />
档案所在单位省市 <asp:DropDownList ID="drpdass" runat="server" />
档案所在单位 <asp:TextBox ID="ArchiveUnitBox" runat="server" />
档案所在单位邮政编码 <asp:TextBox ID="ArchivePostcodeBox" runat="server" />
档案所在单位地址 <asp:TextBox ID="ArchiveAddressBox" runat="server" />
学习与工作单位 <asp:TextBox ID="WorkUnitBox" runat="server" />
通讯地址 <asp:TextBox ID="MailingAddressBox" runat="server" />
邮政编码 <asp:TextBox ID="PostcodeBox" runat="server" />
联系电话 <asp:TextBox ID="PhoneBox" runat="server" />
奖励处分 <asp:TextBox ID="RewardRecordBox" runat="server" />
备用信息 <asp:TextBox ID="RemarksBox" runat="server" />
外国语 <asp:DropDownList ID="ForeignLanguageList" runat="server" />
电子信箱 <asp:TextBox ID="txtemail" runat="server" />
政治理论 <asp:DropDownList ID="PoliticalTheoryList" runat="server" />
报名号 <asp:TextBox ID="RegistrationNoBox" runat="server" />
调剂单位 <asp:DropDownList ID="SubmitUnitList" runat="server" />
户口所在地 <asp:DropDownList ID="HukouCityList" runat="server" />
籍贯所在地 <asp:DropDownList ID="NativeCityList" runat="server" />
报考单位 <asp:DropDownList ID="UndergraduateCollegeList" runat="server" />
政治理论成绩 <asp:TextBox ID="PoliticalTheoryScoreBox" runat="server" />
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
<asp:ImageButton ID="cmdSaveExi" runat="server" AlternateText="返回" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="保存" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator7" runat="server" Visible="false" />
<asp:Label ID="SubmitExamineeNoLabel" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator8" runat="server" Visible="false" />
业务课一名称 <asp:TextBox ID="Subject1NameBox" runat="server" />
业务课二名称 <asp:TextBox ID="Subject2NameBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator9" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator10" runat="server" Visible="false" />
</form>
</body>
</html>
