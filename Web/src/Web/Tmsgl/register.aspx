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
姓名 <asp:TextBox ID="txtxm" runat="server" />
性别 <asp:DropDownList ID="drpxb" runat="server"><asp:ListItem Value="1">男</asp:ListItem><asp:ListItem Value="2">女</asp:ListItem></asp:DropDownList>
身份证号 <asp:TextBox ID="txtzjhm" runat="server" />
毕业院校 <asp:DropDownList ID="drpbyyx" runat="server" AutoPostBack="true" />
所学专业 <asp:TextBox ID="txtbyzy" runat="server" />
本专业人数 <asp:TextBox ID="txtbzyrs" runat="server" />
专业排名 <asp:TextBox ID="txtbzypm" runat="server" />
是否取得推免资格 <asp:DropDownList ID="drpsfqhb" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList>
英语四级成绩 <asp:TextBox ID="txtcet4" runat="server" />
英语六级成绩 <asp:TextBox ID="txtcet6" runat="server" />
联系电话 <asp:TextBox ID="txtlxdh" runat="server" />
推免工作主管部门 <asp:TextBox ID="txtzgbm" runat="server" />
主管部门邮政编码 <asp:TextBox ID="txtyzbm" runat="server" />
主管部门通讯地址 <asp:TextBox ID="txtzgbmtxdz" runat="server" />
申请院系 <asp:DropDownList ID="drpsqyx" runat="server" AutoPostBack="true" />
申请专业 <asp:DropDownList ID="drpsqzy" runat="server" />
获奖情况 <FTB:FreeTextBox ID="txtsqrhjqk" runat="server" />
<asp:Button ID="cmdJBXXSave" runat="server" Text="保存" />
出生日期 <igtxt:WebDateTimeEdit ID="txtcsrq" runat="server" />
是否申请硕博连读 <asp:DropDownList ID="drpsblb" runat="server"><asp:ListItem Value="">--请选择--</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList>
本人通讯地址 <asp:TextBox ID="txdz" runat="server" />
本人邮政编码 <asp:TextBox ID="yzbm" runat="server" />
学号 <asp:TextBox ID="txtxh" runat="server" />
<table><tr id="sbld" runat="server"></tr></table>
<table><tr id="bkxh" runat="server"></tr></table>
<asp:Label ID="Label1" runat="server" />
<input type="button" id="Reset1" runat="server" value="重置" />
</form>
</body>
</html>
