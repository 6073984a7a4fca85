<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.djxxView" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:RequiredFieldValidator ID="RequiredFieldValidator8" runat="server" ControlToValidate="drpsqzy" ErrorMessage="请选择申请专业!" />
申请专业 <asp:DropDownList ID="drpsqzy" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="drpsqyx" ErrorMessage="请选择申请院系!" />
申请院系 <asp:DropDownList ID="drpsqyx" runat="server" />
出生日期 <igtxt:WebDateTimeEdit ID="txtcsrq" runat="server" />
主管部门通讯地址 <asp:TextBox ID="txtzgbmtxdz" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" ControlToValidate="txtyzbm" ErrorMessage="请正确输入邮政编码!" ValidationExpression="\d{6}" />
主管部门邮政编码 <asp:TextBox ID="txtyzbm" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtzgbm" ErrorMessage="请输入推免工作主管部门" />
推免工作主管部门 <asp:TextBox ID="txtzgbm" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtlxdh" ErrorMessage="请填写您的联系电话!" />
联系电话 <asp:TextBox ID="txtlxdh" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator18" runat="server" ControlToValidate="drpsfqhb" ErrorMessage="请选择是否取得推免资格!" />
是否取得推免资格 <asp:DropDownList ID="drpsfqhb" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList>
<asp:RequiredFieldValidator ID="Requiredfieldvalidator7" runat="server" ControlToValidate="txtbzypm" ErrorMessage="请填写您的专业排名!" />
专业排名 <asp:TextBox ID="txtbzypm" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator23" runat="server" ControlToValidate="txtbzyrs" ErrorMessage="请填写本专业人数!" />
本专业人数 <asp:TextBox ID="txtbzyrs" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator21" runat="server" ControlToValidate="txtbyzy" ErrorMessage="请输入您的所学专业!" />
所学专业 <asp:TextBox ID="txtbyzy" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator10" runat="server" ControlToValidate="drpbyyx" ErrorMessage="请选择您的毕业院校!" />
毕业院校 <asp:DropDownList ID="drpbyyx" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator4" runat="server" ControlToValidate="txtzjhm" ErrorMessage="请输入您的身份证号!" />
身份证号 <asp:TextBox ID="txtzjhm" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator17" runat="server" ControlToValidate="drpxb" ErrorMessage="请选择您的性别!" />
性别 <asp:DropDownList ID="drpxb" runat="server"><asp:ListItem Value="1">男</asp:ListItem><asp:ListItem Value="2">女</asp:ListItem></asp:DropDownList>
<asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="txtxm" ErrorMessage="请输入您的姓名!" />
英语四级成绩 <asp:TextBox ID="txtcet4" runat="server" />
英语六级成绩 <asp:TextBox ID="txtcet6" runat="server" />
<asp:Label ID="lblsqrhjqk" runat="server" />
本人通讯地址 <asp:TextBox ID="txdz" runat="server" />
本人邮政编码 <asp:TextBox ID="yzbm" runat="server" />
是否申请硕博连读 <asp:DropDownList ID="drpsblb" runat="server"><asp:ListItem Value="">--请选择--</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList>
学号 <asp:TextBox ID="txtxh" runat="server" />
<table><tr id="sbld" runat="server"></tr></table>
<table><tr id="bkxh" runat="server"></tr></table>
姓名 <asp:TextBox ID="txtxm" runat="server" />
</form>
</body>
</html>
