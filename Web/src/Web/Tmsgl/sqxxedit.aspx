<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.sqxxedit" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
获奖情况 <asp:TextBox ID="AwardsTextBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator8" runat="server" ControlToValidate="AppliedMajorDropDown" ErrorMessage="请选择申请专业!" />
申请专业 <asp:DropDownList ID="AppliedMajorDropDown" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="AppliedCollegeDropDown" ErrorMessage="请选择申请院系!" />
申请院系 <asp:DropDownList ID="AppliedCollegeDropDown" runat="server" AutoPostBack="true" />
主管部门通讯地址 <asp:TextBox ID="WorkUnitAddressTextBox" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" ControlToValidate="PostalCodeTextBox" ErrorMessage="请正确输入邮政编码!" ValidationExpression="\d{6}" />
主管部门邮政编码 <asp:TextBox ID="PostalCodeTextBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="WorkUnitTextBox" ErrorMessage="请输入推免工作主管部门" />
推免工作主管部门 <asp:TextBox ID="WorkUnitTextBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="PhoneTextBox" ErrorMessage="请填写您的联系电话!" />
联系电话 <asp:TextBox ID="PhoneTextBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator18" runat="server" ControlToValidate="QualificationFlagDropDown" ErrorMessage="请选择是否取得推免资格!" />
是否取得推免资格 <asp:DropDownList ID="QualificationFlagDropDown" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList>
<asp:RequiredFieldValidator ID="Requiredfieldvalidator7" runat="server" ControlToValidate="MajorRankTextBox" ErrorMessage="请填写您的专业排名!" />
专业排名 <asp:TextBox ID="MajorRankTextBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator23" runat="server" ControlToValidate="MajorHeadcountTextBox" ErrorMessage="请填写本专业人数!" />
本专业人数 <asp:TextBox ID="MajorHeadcountTextBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator21" runat="server" ControlToValidate="GraduateMajorTextBox" ErrorMessage="请输入您的所学专业!" />
所学专业 <asp:TextBox ID="GraduateMajorTextBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator10" runat="server" ControlToValidate="GraduateCollegeDropDown" ErrorMessage="请选择您的毕业院校!" />
毕业院校 <asp:DropDownList ID="GraduateCollegeDropDown" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator4" runat="server" ControlToValidate="IdNumberTextBox" ErrorMessage="请输入您的身份证号!" />
身份证号 <asp:TextBox ID="IdNumberTextBox" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator17" runat="server" ControlToValidate="GenderDropDown" ErrorMessage="请选择您的性别!" />
性别 <asp:DropDownList ID="GenderDropDown" runat="server"><asp:ListItem Value="1">男</asp:ListItem><asp:ListItem Value="2">女</asp:ListItem></asp:DropDownList>
<asp:Label ID="lblid" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="NameTextBox" ErrorMessage="请输入您的姓名!" />
姓名 <asp:TextBox ID="NameTextBox" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:LinkButton ID="cmdAdd" runat="server" Text="保存" />
英语四级成绩 <asp:TextBox ID="txtcet4" runat="server" />
英语六级成绩 <asp:TextBox ID="txtcet6" runat="server" />
<asp:ValidationSummary ID="valSum" runat="server" />
出生日期 <igtxt:WebDateTimeEdit ID="BirthDateEdit" runat="server" />
</form>
</body>
</html>
