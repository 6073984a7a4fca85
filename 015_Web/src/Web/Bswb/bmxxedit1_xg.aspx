<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Bswb.bmxxedit1_xg" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Button ID="btnSave" runat="server" Text="下一步" />
<asp:ValidationSummary ID="valSum" runat="server" />
<table id="tab1" runat="server"></table>
<igtxt:WebDateTimeEdit ID="txthswny" runat="server" />
<asp:TextBox ID="txthxsxwzsbh" runat="server" />
<asp:TextBox ID="txtbkbyzsbh" runat="server" />
<asp:DropDownList ID="drphbkxlxs" runat="server" />
<igtxt:WebDateTimeEdit ID="txtssbyny" runat="server" />
<asp:TextBox ID="txtssbyzsbh" runat="server" />
<asp:DropDownList ID="drpzhxl" runat="server" />
<asp:TextBox ID="txtzxszcxh" runat="server" />
<asp:TextBox ID="txthxsxwdw" runat="server" />
<asp:TextBox ID="txthxsxwdwm" runat="server" />
<asp:TextBox ID="txtbkbydw" runat="server" />
<asp:TextBox ID="txtbkbydwm" runat="server" />
<asp:TextBox ID="txthssxwdw" runat="server" />
<asp:TextBox ID="txthssxwdwm" runat="server" />
<igtxt:WebDateTimeEdit ID="txthssxwny" runat="server" />
<igtxt:WebDateTimeEdit ID="txtbkbyny" runat="server" />
<asp:Button ID="btnback" runat="server" Text="上一步" />
<asp:TextBox ID="txtssbyzym" runat="server" />
<asp:DropDownList ID="drphssxwfs" runat="server" />
<asp:TextBox ID="txthssxwzsbh" runat="server" />
<asp:TextBox ID="txtssbydw" runat="server" />
<asp:TextBox ID="txtssbydwm" runat="server" />
<asp:TextBox ID="txtssbyzy" runat="server" />
<asp:TextBox ID="txthssxwzym" runat="server" />
<asp:TextBox ID="txthssxwzy" runat="server" />
<asp:TextBox ID="txtzhxw" runat="server" />
<asp:TextBox ID="txtzhxwm" runat="server" />
<asp:TextBox ID="txtbkbyzy" runat="server" />
<asp:TextBox ID="txtbkbyzym" runat="server" />
<asp:TextBox ID="txthxsxwzy" runat="server" />
<asp:TextBox ID="txthxsxwzym" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator16" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="Requiredfieldvalidator1" runat="server" Visible="false" />
<asp:Button ID="btn1" runat="server" Text="清除学士学位单位" />
<asp:Button ID="Button1" runat="server" Text="清除学士学位专业" />
<asp:Button ID="Button2" runat="server" Text="清除本科毕业单位" />
<asp:Button ID="Button3" runat="server" Text="清除本科毕业专业" />
<asp:Button ID="Button4" runat="server" Text="清除硕士学位单位" />
<asp:Button ID="Button5" runat="server" Text="清除硕士学位专业" />
<asp:Button ID="Button6" runat="server" Text="清除硕士毕业单位" />
<asp:Button ID="Button7" runat="server" Text="清除硕士毕业专业" />
<asp:Button ID="Button8" runat="server" Text="清除学位" />
<asp:TextBox ID="txthbsxwdw" runat="server" />
<asp:TextBox ID="txthbsxwdwm" runat="server" />
<asp:TextBox ID="txthbsxwzy" runat="server" />
<asp:TextBox ID="txthbsxwzym" runat="server" />
<asp:TextBox ID="txtbsbydw" runat="server" />
<asp:TextBox ID="txtbsbydwm" runat="server" />
<igtxt:WebDateTimeEdit ID="txthbsxwny" runat="server" />
<igtxt:WebDateTimeEdit ID="txtbsbyny" runat="server" />
</form>
</body>
</html>
