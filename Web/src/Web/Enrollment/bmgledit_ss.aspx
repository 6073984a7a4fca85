<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.bmgledit_ss" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
报名点 <asp:DropDownList ID="drpbmd" runat="server" />
报考专业 <asp:DropDownList ID="drpbkzy" runat="server" AutoPostBack="true" />
姓名 <asp:TextBox ID="txtxm" runat="server" />
姓名拼音 <asp:TextBox ID="txtpy" runat="server" />
性别 <asp:DropDownList ID="drpxb" runat="server"><asp:ListItem Value="1">男</asp:ListItem><asp:ListItem Value="2">女</asp:ListItem></asp:DropDownList>
出生日期 <asp:TextBox ID="txtcsrq" runat="server" />
证件类型 <asp:DropDownList ID="drpzjlx" runat="server" />
证件号码 <asp:TextBox ID="txtzjhm" runat="server" />
民族 <asp:DropDownList ID="drpmz" runat="server" />
婚否 <asp:DropDownList ID="drphf" runat="server"><asp:ListItem Value="0">未婚</asp:ListItem><asp:ListItem Value="1">已婚</asp:ListItem></asp:DropDownList>
政治面貌 <asp:DropDownList ID="drpzzmm" runat="server" />
学历 <asp:DropDownList ID="drpxl" runat="server" />
学位 <asp:DropDownList ID="drpxw" runat="server" />
现役军人 <asp:DropDownList ID="drpxyjr" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">军队在职干部</asp:ListItem><asp:ListItem Value="2">军校学员</asp:ListItem></asp:DropDownList>
考生来源 <asp:DropDownList ID="drpksly" runat="server" />
考试方式 <asp:DropDownList ID="drpksfs" runat="server" />
报考类别 <asp:DropDownList ID="drpbklb" runat="server" />
毕业单位 <asp:DropDownList ID="drpbyyx" runat="server" />
毕业专业 <asp:TextBox ID="txtbyzy" runat="server" />
毕业年月 <asp:TextBox ID="txtbyny" runat="server" />
学位证书编号 <asp:TextBox ID="txtxwzs" runat="server" />
户口所在地详细地址 <asp:TextBox ID="txthkdz" runat="server" />
出生地 <asp:DropDownList ID="drpcsss" runat="server" />
出生地详细地址 <asp:TextBox ID="txtcsddz" runat="server" />
档案所在单位省市 <asp:DropDownList ID="drpdass" runat="server" />
档案所在单位 <asp:TextBox ID="txtdadw" runat="server" />
档案所在单位邮政编码 <asp:TextBox ID="txtdayb" runat="server" />
档案所在单位地址 <asp:TextBox ID="txtdadz" runat="server" />
学习与工作单位 <asp:TextBox ID="txtksdw" runat="server" />
通讯地址 <asp:TextBox ID="txttxdz" runat="server" />
邮政编码 <asp:TextBox ID="txtyb" runat="server" />
联系电话 <asp:TextBox ID="txtdh" runat="server" />
奖励处分 <asp:TextBox ID="txthdjl" runat="server" />
备用信息 <asp:TextBox ID="txtbz" runat="server" />
外国语 <asp:DropDownList ID="drpygw" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="保存" />
电子信箱 <asp:TextBox ID="txtemail" runat="server" />
政治理论 <asp:DropDownList ID="drpzzll" runat="server" />
报名号 <asp:TextBox ID="txtbmh" runat="server" />
户口所在地 <asp:DropDownList ID="drphkss" runat="server" />
籍贯所在地 <asp:DropDownList ID="drpjgsx" runat="server" />
政治理论成绩 <asp:TextBox ID="txtzzllcj" runat="server" />
外国语成绩 <asp:TextBox ID="txtgwycj" runat="server" />
业务课一成绩 <asp:TextBox ID="txtywk1cj" runat="server" />
业务课二成绩 <asp:TextBox ID="txtywk2cj" runat="server" />
总分 <asp:TextBox ID="txtzcj" runat="server" />
附加信息 <asp:TextBox ID="txtkzyxx" runat="server" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" Visible="false" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator23" runat="server" Visible="false" />
<asp:Label ID="lbltjksbh" runat="server" />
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
<asp:RequiredFieldValidator ID="Requiredfieldvalidator19" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator20" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator21" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator22" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator24" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator25" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator26" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator27" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator28" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator9" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator39" runat="server" Visible="false" />
院系所 <asp:DropDownList ID="drpbkyx" runat="server" AutoPostBack="true" />
研究方向 <asp:DropDownList ID="drpyjfx" runat="server" />
考生编号 <asp:TextBox ID="txtksbh" runat="server" />
业务课一 <asp:DropDownList ID="drpywk1" runat="server" />
业务课二 <asp:DropDownList ID="drpywk2" runat="server" />
学历证书编号 <asp:TextBox ID="txtxlzs" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator29" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator30" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator31" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator32" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator33" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator34" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator35" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator36" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator10" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator40" runat="server" Visible="false" />
移动电话 <asp:TextBox ID="txtyddh" runat="server" />
学习形式 <asp:DropDownList ID="drpxxxs" runat="server" />
注册学号 <asp:TextBox ID="txtzcxh" runat="server" />
定向委培单位所在地 <asp:DropDownList ID="drpdxwpdwszdm" runat="server" />
定向委培单位 <asp:TextBox ID="txtdxwpdw" runat="server" />
<asp:ImageButton ID="cmdSaveExi" runat="server" AlternateText="返回" />
</form>
</body>
</html>
