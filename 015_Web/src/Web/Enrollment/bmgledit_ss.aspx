<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.bmgledit_ss" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DropDownList ID="drpbmd" runat="server" />
<asp:DropDownList ID="drpbkzy" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtxm" runat="server" />
<asp:TextBox ID="txtpy" runat="server" />
<asp:DropDownList ID="drpxb" runat="server"><asp:ListItem Value="1">男</asp:ListItem><asp:ListItem Value="2">女</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="txtcsrq" runat="server" />
<asp:DropDownList ID="drpzjlx" runat="server" />
<asp:TextBox ID="txtzjhm" runat="server" />
<asp:DropDownList ID="drpmz" runat="server" />
<asp:DropDownList ID="drphf" runat="server"><asp:ListItem Value="0">未婚</asp:ListItem><asp:ListItem Value="1">已婚</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="drpzzmm" runat="server" />
<asp:DropDownList ID="drpxl" runat="server" />
<asp:DropDownList ID="drpxw" runat="server" />
<asp:DropDownList ID="drpxyjr" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">军队在职干部</asp:ListItem><asp:ListItem Value="2">军校学员</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="drpksly" runat="server" />
<asp:DropDownList ID="drpksfs" runat="server" />
<asp:DropDownList ID="drpbklb" runat="server" />
<asp:DropDownList ID="drpbyyx" runat="server" />
<asp:TextBox ID="txtbyzy" runat="server" />
<asp:TextBox ID="txtbyny" runat="server" />
<asp:TextBox ID="txtxwzs" runat="server" />
<asp:TextBox ID="txthkdz" runat="server" />
<asp:DropDownList ID="drpcsss" runat="server" />
<asp:TextBox ID="txtcsddz" runat="server" />
<asp:DropDownList ID="drpdass" runat="server" />
<asp:TextBox ID="txtdadw" runat="server" />
<asp:TextBox ID="txtdayb" runat="server" />
<asp:TextBox ID="txtdadz" runat="server" />
<asp:TextBox ID="txtksdw" runat="server" />
<asp:TextBox ID="txttxdz" runat="server" />
<asp:TextBox ID="txtyb" runat="server" />
<asp:TextBox ID="txtdh" runat="server" />
<asp:TextBox ID="txthdjl" runat="server" />
<asp:TextBox ID="txtbz" runat="server" />
<asp:DropDownList ID="drpygw" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="保存" />
<asp:TextBox ID="txtemail" runat="server" />
<asp:DropDownList ID="drpzzll" runat="server" />
<asp:TextBox ID="txtbmh" runat="server" />
<asp:DropDownList ID="drphkss" runat="server" />
<asp:DropDownList ID="drpjgsx" runat="server" />
<asp:TextBox ID="txtzzllcj" runat="server" />
<asp:TextBox ID="txtgwycj" runat="server" />
<asp:TextBox ID="txtywk1cj" runat="server" />
<asp:TextBox ID="txtywk2cj" runat="server" />
<asp:TextBox ID="txtzcj" runat="server" />
<asp:TextBox ID="txtkzyxx" runat="server" />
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
<asp:DropDownList ID="drpbkyx" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="drpyjfx" runat="server" />
<asp:TextBox ID="txtksbh" runat="server" />
<asp:DropDownList ID="drpywk1" runat="server" />
<asp:DropDownList ID="drpywk2" runat="server" />
<asp:TextBox ID="txtxlzs" runat="server" />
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
<asp:TextBox ID="txtyddh" runat="server" />
<asp:DropDownList ID="drpxxxs" runat="server" />
<asp:TextBox ID="txtzcxh" runat="server" />
<asp:DropDownList ID="drpdxwpdwszdm" runat="server" />
<asp:TextBox ID="txtdxwpdw" runat="server" />
<asp:ImageButton ID="cmdSaveExi" runat="server" AlternateText="返回" />
</form>
</body>
</html>
