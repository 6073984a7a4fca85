<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.register" %>
<%@ Register TagPrefix="FTB" Namespace="FreeTextBoxControls" Assembly="Stubs.WebControls" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form id="Form1" runat="server">
<asp:Label ID="lblmsg" runat="server" />
<asp:Button ID="Button1" runat="server" Text="提交" />
<table id="tab1" runat="server"></table>
<table id="tab2" runat="server"></table>
<asp:ValidationSummary ID="valSum" runat="server" />
<asp:TextBox ID="txtxm" runat="server" />
<asp:DropDownList ID="drpxb" runat="server"><asp:ListItem Value="1">男</asp:ListItem><asp:ListItem Value="2">女</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="txtzjhm" runat="server" />
<asp:DropDownList ID="drpbyyx" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtbyzy" runat="server" />
<asp:TextBox ID="txtbzyrs" runat="server" />
<asp:TextBox ID="txtbzypm" runat="server" />
<asp:DropDownList ID="drpsfqhb" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="txtcet4" runat="server" />
<asp:TextBox ID="txtcet6" runat="server" />
<asp:TextBox ID="txtlxdh" runat="server" />
<asp:TextBox ID="txtzgbm" runat="server" />
<asp:TextBox ID="txtyzbm" runat="server" />
<asp:TextBox ID="txtzgbmtxdz" runat="server" />
<asp:DropDownList ID="drpsqyx" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="drpsqzy" runat="server" />
<FTB:FreeTextBox ID="txtsqrhjqk" runat="server" />
<asp:Button ID="cmdJBXXSave" runat="server" Text="保存" />
<igtxt:WebDateTimeEdit ID="txtcsrq" runat="server" />
<asp:DropDownList ID="drpsblb" runat="server"><asp:ListItem Value="">--请选择--</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="txdz" runat="server" />
<asp:TextBox ID="yzbm" runat="server" />
<asp:TextBox ID="txtxh" runat="server" />
<table><tr id="sbld" runat="server"></tr></table>
<table><tr id="bkxh" runat="server"></tr></table>
<asp:Label ID="Label1" runat="server" />
<input type="button" id="Reset1" runat="server" value="重置" />
</form>
</body>
</html>
