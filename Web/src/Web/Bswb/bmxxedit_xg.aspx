<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Bswb.bmxxedit_xg" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
考生姓名 <asp:TextBox ID="txtksxm" runat="server" />
姓名拼音 <asp:TextBox ID="txtksxmpy" runat="server" />
证件类型 <asp:DropDownList ID="drpzjlx" runat="server" />
证件号码 <asp:TextBox ID="txtzjhm" runat="server" />
出生日期 <igtxt:WebDateTimeEdit ID="txtcsrq" runat="server" />
民族 <asp:DropDownList ID="drpmz" runat="server" />
性别 <asp:DropDownList ID="drpxb" runat="server"><asp:ListItem Value="1">男</asp:ListItem><asp:ListItem Value="2">女</asp:ListItem></asp:DropDownList>
婚否 <asp:DropDownList ID="drphf" runat="server"><asp:ListItem Value="0">未婚</asp:ListItem><asp:ListItem Value="1">已婚</asp:ListItem></asp:DropDownList>
政治面貌 <asp:DropDownList ID="drpzzmm" runat="server" />
现役军人 <asp:DropDownList ID="drpxyjr" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">军队在职干部</asp:ListItem><asp:ListItem Value="2">军校学员</asp:ListItem></asp:DropDownList>
档案所在单位 <asp:TextBox ID="txtdaszdw" runat="server" />
档案所在单位地址 <asp:TextBox ID="txtdaszdwdz" runat="server" />
档案所在单位邮政编码 <asp:TextBox ID="txtdaszdwyzbm" runat="server" />
考生来源 <asp:DropDownList ID="drpksly" runat="server" />
学习或工作单位性质 <asp:DropDownList ID="drpxxhgzdwxz" runat="server" />
学习或工作单位 <asp:TextBox ID="txtxxxgzdw" runat="server" />
起止年月2 <asp:TextBox ID="txtny1" runat="server" />
任何职务2 <asp:TextBox ID="txtrhzw1" runat="server" />
起止年月3 <asp:TextBox ID="txtny2" runat="server" />
任何职务3 <asp:TextBox ID="txtrhzw2" runat="server" />
起止年月4 <asp:TextBox ID="txtny3" runat="server" />
在何单位4 <asp:TextBox ID="txtzhdw3" runat="server" />
任何职务4 <asp:TextBox ID="txtrhzw3" runat="server" />
起止年月5 <asp:TextBox ID="txtny4" runat="server" />
在何单位5 <asp:TextBox ID="txtzhdw4" runat="server" />
任何职务5 <asp:TextBox ID="txtrhzw4" runat="server" />
奖惩时间4 <asp:TextBox ID="txtjlcfsj3" runat="server" />
奖惩单位4 <asp:TextBox ID="txtjlcfdw3" runat="server" />
奖励或处分4 <asp:TextBox ID="txtjlcf3" runat="server" />
奖惩时间5 <asp:TextBox ID="txtjlcfsj4" runat="server" />
奖惩单位5 <asp:TextBox ID="txtjlcfdw4" runat="server" />
奖励或处分5 <asp:TextBox ID="txtjlcf4" runat="server" />
家庭成员工作单位3 <asp:TextBox ID="txtgzdw2" runat="server" />
家庭成员联系电话3 <asp:TextBox ID="txtlxdh2" runat="server" />
家庭成员工作单位4 <asp:TextBox ID="txtgzdw3" runat="server" />
家庭成员联系电话4 <asp:TextBox ID="txtlxdh3" runat="server" />
家庭成员工作单位5 <asp:TextBox ID="txtgzdw4" runat="server" />
家庭成员联系电话5 <asp:TextBox ID="txtlxdh4" runat="server" />
<asp:Button ID="btnSave" runat="server" Text="下一步" />
<asp:ValidationSummary ID="valSum" runat="server" />
<table id="tab1" runat="server"></table>
<table id="Htmlxxgzjl" runat="server"></table>
<table id="Htmljlcf" runat="server"></table>
<table id="Htmljtzycy" runat="server"></table>
出生地 <asp:TextBox ID="txtcsd" runat="server" />
出生地代码 <asp:TextBox ID="txtcsdm" runat="server" />
籍贯 <asp:TextBox ID="txtjgd" runat="server" />
籍贯代码 <asp:TextBox ID="txtjgdm" runat="server" />
户口所在地 <asp:TextBox ID="txthkszd" runat="server" />
户口所在地代码 <asp:TextBox ID="txthkszdm" runat="server" />
档案所在地代码 <asp:TextBox ID="txtdaszdm" runat="server" />
档案所在地 <asp:TextBox ID="txtdaszd" runat="server" />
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
起止年月1 <asp:TextBox ID="txtny0" runat="server" />
在何单位1 <asp:TextBox ID="txtzhdw0" runat="server" />
在何单位2 <asp:TextBox ID="txtzhdw1" runat="server" />
奖惩时间1 <asp:TextBox ID="txtjlcfsj0" runat="server" />
奖惩单位1 <asp:TextBox ID="txtjlcfdw0" runat="server" />
奖励或处分1 <asp:TextBox ID="txtjlcf0" runat="server" />
奖惩时间2 <asp:TextBox ID="txtjlcfsj1" runat="server" />
奖惩单位2 <asp:TextBox ID="txtjlcfdw1" runat="server" />
奖励或处分2 <asp:TextBox ID="txtjlcf1" runat="server" />
任何职务1 <asp:TextBox ID="txtrhzw0" runat="server" />
在何单位3 <asp:TextBox ID="txtzhdw2" runat="server" />
奖惩时间3 <asp:TextBox ID="txtjlcfsj2" runat="server" />
奖惩单位3 <asp:TextBox ID="txtjlcfdw2" runat="server" />
奖励或处分3 <asp:TextBox ID="txtjlcf2" runat="server" />
家庭成员姓名1 <asp:TextBox ID="txtxm0" runat="server" />
与本人关系1 <asp:TextBox ID="txtybrgx0" runat="server" />
家庭成员工作单位1 <asp:TextBox ID="txtgzdw0" runat="server" />
家庭成员联系电话1 <asp:TextBox ID="txtlxdh0" runat="server" />
家庭成员姓名2 <asp:TextBox ID="txtxm1" runat="server" />
与本人关系2 <asp:TextBox ID="txtybrgx1" runat="server" />
家庭成员姓名3 <asp:TextBox ID="txtxm2" runat="server" />
与本人关系3 <asp:TextBox ID="txtybrgx2" runat="server" />
家庭成员姓名4 <asp:TextBox ID="txtxm3" runat="server" />
与本人关系4 <asp:TextBox ID="txtybrgx3" runat="server" />
家庭成员姓名5 <asp:TextBox ID="txtxm4" runat="server" />
与本人关系5 <asp:TextBox ID="txtybrgx4" runat="server" />
刊物1 <asp:TextBox ID="txtkw0" runat="server" />
论文著作名称1 <asp:TextBox ID="txtlwzzmc0" runat="server" />
刊物2 <asp:TextBox ID="txtkw1" runat="server" />
论文著作名称2 <asp:TextBox ID="txtlwzzmc1" runat="server" />
刊物3 <asp:TextBox ID="txtkw2" runat="server" />
论文著作名称3 <asp:TextBox ID="txtlwzzmc2" runat="server" />
刊物4 <asp:TextBox ID="txtkw3" runat="server" />
论文著作名称4 <asp:TextBox ID="txtlwzzmc3" runat="server" />
刊物5 <asp:TextBox ID="txtkw4" runat="server" />
论文著作名称5 <asp:TextBox ID="txtlwzzmc4" runat="server" />
<table id="Htmllwzz" runat="server"></table>
家庭成员工作单位2 <asp:TextBox ID="txtgzdw1" runat="server" />
家庭成员联系电话2 <asp:TextBox ID="txtlxdh1" runat="server" />
<asp:Button ID="btn1" runat="server" Text="清除出生地" />
<asp:Button ID="btn2" runat="server" Text="清除籍贯" />
<asp:Button ID="btn3" runat="server" Text="清除户口所在地" />
<asp:Button ID="btn4" runat="server" Text="清除档案所在地" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator4" runat="server" Visible="false" />
刊物6 <asp:TextBox ID="txtkw5" runat="server" />
论文著作名称6 <asp:TextBox ID="txtlwzzmc5" runat="server" />
刊物7 <asp:TextBox ID="txtkw6" runat="server" />
论文著作名称7 <asp:TextBox ID="txtlwzzmc6" runat="server" />
刊物8 <asp:TextBox ID="txtkw7" runat="server" />
论文著作名称8 <asp:TextBox ID="txtlwzzmc7" runat="server" />
刊物9 <asp:TextBox ID="txtkw8" runat="server" />
论文著作名称9 <asp:TextBox ID="txtlwzzmc8" runat="server" />
</form>
</body>
</html>
