<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.djxxedit" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblmsg" runat="server" />
<asp:TextBox ID="txtxm" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" Visible="false" />
<asp:DropDownList ID="drpxb" runat="server"><asp:ListItem Value="1">男</asp:ListItem><asp:ListItem Value="2">女</asp:ListItem></asp:DropDownList>
<asp:RequiredFieldValidator ID="RequiredFieldValidator17" runat="server" Visible="false" />
<asp:TextBox ID="txtzjhm" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator4" runat="server" Visible="false" />
<asp:DropDownList ID="drpbyyx" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator10" runat="server" Visible="false" />
<asp:TextBox ID="txtbyzy" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator21" runat="server" Visible="false" />
<asp:TextBox ID="txtbzyrs" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator23" runat="server" Visible="false" />
<asp:TextBox ID="txtbzypm" runat="server" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator7" runat="server" Visible="false" />
<asp:DropDownList ID="drpsfqhb" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList>
<asp:RequiredFieldValidator ID="RequiredFieldValidator18" runat="server" Visible="false" />
<asp:TextBox ID="txtlxdh" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" Visible="false" />
<asp:TextBox ID="txtzgbm" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" Visible="false" />
<asp:TextBox ID="txtyzbm" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" Visible="false" />
<asp:TextBox ID="txtzgbmtxdz" runat="server" />
<asp:DropDownList ID="drpsqyx" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" Visible="false" />
<asp:DropDownList ID="drpsqzy" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator8" runat="server" Visible="false" />
<igtxt:WebDateTimeEdit ID="txtcsrq" runat="server" />
<asp:TextBox ID="txtsqrhjqk" runat="server" />
<asp:Button ID="Button1" runat="server" />
<asp:Label ID="lblid" runat="server" />
<table id="tab2" runat="server"></table>
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:TextBox ID="txtcet4" runat="server" />
<asp:TextBox ID="txtcet6" runat="server" />
<table id="tab1" runat="server"></table>
</form>
</body>
</html>
