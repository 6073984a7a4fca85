<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Bswb.bmxxedit_xg" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtksxm" runat="server" />
<asp:TextBox ID="txtksxmpy" runat="server" />
<asp:DropDownList ID="drpzjlx" runat="server" />
<asp:TextBox ID="txtzjhm" runat="server" />
<igtxt:WebDateTimeEdit ID="txtcsrq" runat="server" />
<asp:DropDownList ID="drpmz" runat="server" />
<asp:DropDownList ID="drpxb" runat="server"><asp:ListItem Value="1">男</asp:ListItem><asp:ListItem Value="2">女</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="drphf" runat="server"><asp:ListItem Value="0">未婚</asp:ListItem><asp:ListItem Value="1">已婚</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="drpzzmm" runat="server" />
<asp:DropDownList ID="drpxyjr" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">军队在职干部</asp:ListItem><asp:ListItem Value="2">军校学员</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="txtdaszdw" runat="server" />
<asp:TextBox ID="txtdaszdwdz" runat="server" />
<asp:TextBox ID="txtdaszdwyzbm" runat="server" />
<asp:DropDownList ID="drpksly" runat="server" />
<asp:DropDownList ID="drpxxhgzdwxz" runat="server" />
<asp:TextBox ID="txtxxxgzdw" runat="server" />
<asp:TextBox ID="txtny1" runat="server" />
<asp:TextBox ID="txtrhzw1" runat="server" />
<asp:TextBox ID="txtny2" runat="server" />
<asp:TextBox ID="txtrhzw2" runat="server" />
<asp:TextBox ID="txtny3" runat="server" />
<asp:TextBox ID="txtzhdw3" runat="server" />
<asp:TextBox ID="txtrhzw3" runat="server" />
<asp:TextBox ID="txtny4" runat="server" />
<asp:TextBox ID="txtzhdw4" runat="server" />
<asp:TextBox ID="txtrhzw4" runat="server" />
<asp:TextBox ID="txtjlcfsj3" runat="server" />
<asp:TextBox ID="txtjlcfdw3" runat="server" />
<asp:TextBox ID="txtjlcf3" runat="server" />
<asp:TextBox ID="txtjlcfsj4" runat="server" />
<asp:TextBox ID="txtjlcfdw4" runat="server" />
<asp:TextBox ID="txtjlcf4" runat="server" />
<asp:TextBox ID="txtgzdw2" runat="server" />
<asp:TextBox ID="txtlxdh2" runat="server" />
<asp:TextBox ID="txtgzdw3" runat="server" />
<asp:TextBox ID="txtlxdh3" runat="server" />
<asp:TextBox ID="txtgzdw4" runat="server" />
<asp:TextBox ID="txtlxdh4" runat="server" />
<asp:Button ID="btnSave" runat="server" Text="下一步" />
<asp:ValidationSummary ID="valSum" runat="server" />
<table id="tab1" runat="server"></table>
<table id="Htmlxxgzjl" runat="server"></table>
<table id="Htmljlcf" runat="server"></table>
<table id="Htmljtzycy" runat="server"></table>
<asp:TextBox ID="txtcsd" runat="server" />
<asp:TextBox ID="txtcsdm" runat="server" />
<asp:TextBox ID="txtjgd" runat="server" />
<asp:TextBox ID="txtjgdm" runat="server" />
<asp:TextBox ID="txthkszd" runat="server" />
<asp:TextBox ID="txthkszdm" runat="server" />
<asp:TextBox ID="txtdaszdm" runat="server" />
<asp:TextBox ID="txtdaszd" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator16" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator7" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator8" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator9" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator10" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator11" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator12" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator13" runat="server" Visible="false" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtdaszdwyzbm" ErrorMessage="请正确输入邮政编码!" ValidationExpression="\d{6}" />
<asp:TextBox ID="txtny0" runat="server" />
<asp:TextBox ID="txtzhdw0" runat="server" />
<asp:TextBox ID="txtzhdw1" runat="server" />
<asp:TextBox ID="txtjlcfsj0" runat="server" />
<asp:TextBox ID="txtjlcfdw0" runat="server" />
<asp:TextBox ID="txtjlcf0" runat="server" />
<asp:TextBox ID="txtjlcfsj1" runat="server" />
<asp:TextBox ID="txtjlcfdw1" runat="server" />
<asp:TextBox ID="txtjlcf1" runat="server" />
<asp:TextBox ID="txtrhzw0" runat="server" />
<asp:TextBox ID="txtzhdw2" runat="server" />
<asp:TextBox ID="txtjlcfsj2" runat="server" />
<asp:TextBox ID="txtjlcfdw2" runat="server" />
<asp:TextBox ID="txtjlcf2" runat="server" />
<asp:TextBox ID="txtxm0" runat="server" />
<asp:TextBox ID="txtybrgx0" runat="server" />
<asp:TextBox ID="txtgzdw0" runat="server" />
<asp:TextBox ID="txtlxdh0" runat="server" />
<asp:TextBox ID="txtxm1" runat="server" />
<asp:TextBox ID="txtybrgx1" runat="server" />
<asp:TextBox ID="txtxm2" runat="server" />
<asp:TextBox ID="txtybrgx2" runat="server" />
<asp:TextBox ID="txtxm3" runat="server" />
<asp:TextBox ID="txtybrgx3" runat="server" />
<asp:TextBox ID="txtxm4" runat="server" />
<asp:TextBox ID="txtybrgx4" runat="server" />
<asp:TextBox ID="txtkw0" runat="server" />
<asp:TextBox ID="txtlwzzmc0" runat="server" />
<asp:TextBox ID="txtkw1" runat="server" />
<asp:TextBox ID="txtlwzzmc1" runat="server" />
<asp:TextBox ID="txtkw2" runat="server" />
<asp:TextBox ID="txtlwzzmc2" runat="server" />
<asp:TextBox ID="txtkw3" runat="server" />
<asp:TextBox ID="txtlwzzmc3" runat="server" />
<asp:TextBox ID="txtkw4" runat="server" />
<asp:TextBox ID="txtlwzzmc4" runat="server" />
<table id="Htmllwzz" runat="server"></table>
<asp:TextBox ID="txtgzdw1" runat="server" />
<asp:TextBox ID="txtlxdh1" runat="server" />
<asp:Button ID="btn1" runat="server" Text="清除出生地" />
<asp:Button ID="btn2" runat="server" Text="清除籍贯" />
<asp:Button ID="btn3" runat="server" Text="清除户口所在地" />
<asp:Button ID="btn4" runat="server" Text="清除档案所在地" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator4" runat="server" Visible="false" />
<asp:TextBox ID="txtkw5" runat="server" />
<asp:TextBox ID="txtlwzzmc5" runat="server" />
<asp:TextBox ID="txtkw6" runat="server" />
<asp:TextBox ID="txtlwzzmc6" runat="server" />
<asp:TextBox ID="txtkw7" runat="server" />
<asp:TextBox ID="txtlwzzmc7" runat="server" />
<asp:TextBox ID="txtkw8" runat="server" />
<asp:TextBox ID="txtlwzzmc8" runat="server" />
</form>
</body>
</html>
