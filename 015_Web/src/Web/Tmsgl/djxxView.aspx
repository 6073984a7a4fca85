<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.djxxView" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:RequiredFieldValidator ID="RequiredFieldValidator8" runat="server" Visible="false" />
<asp:DropDownList ID="drpsqzy" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" Visible="false" />
<asp:DropDownList ID="drpsqyx" runat="server" />
<igtxt:WebDateTimeEdit ID="txtcsrq" runat="server" />
<asp:TextBox ID="txtzgbmtxdz" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" Visible="false" />
<asp:TextBox ID="txtyzbm" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" Visible="false" />
<asp:TextBox ID="txtzgbm" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" Visible="false" />
<asp:TextBox ID="txtlxdh" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator18" runat="server" Visible="false" />
<asp:DropDownList ID="drpsfqhb" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList>
<asp:RequiredFieldValidator ID="Requiredfieldvalidator7" runat="server" Visible="false" />
<asp:TextBox ID="txtbzypm" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator23" runat="server" Visible="false" />
<asp:TextBox ID="txtbzyrs" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator21" runat="server" Visible="false" />
<asp:TextBox ID="txtbyzy" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator10" runat="server" Visible="false" />
<asp:DropDownList ID="drpbyyx" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator4" runat="server" Visible="false" />
<asp:TextBox ID="txtzjhm" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator17" runat="server" Visible="false" />
<asp:DropDownList ID="drpxb" runat="server"><asp:ListItem Value="1">男</asp:ListItem><asp:ListItem Value="2">女</asp:ListItem></asp:DropDownList>
<asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" Visible="false" />
<asp:TextBox ID="txtcet4" runat="server" />
<asp:TextBox ID="txtcet6" runat="server" />
<asp:Label ID="lblsqrhjqk" runat="server" />
<asp:TextBox ID="txdz" runat="server" />
<asp:TextBox ID="yzbm" runat="server" />
<asp:DropDownList ID="drpsblb" runat="server"><asp:ListItem Value="">--请选择--</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="txtxh" runat="server" />
<table><tr id="sbld" runat="server"></tr></table>
<table><tr id="bkxh" runat="server"></tr></table>
<asp:TextBox ID="txtxm" runat="server" />
</form>
</body>
</html>
