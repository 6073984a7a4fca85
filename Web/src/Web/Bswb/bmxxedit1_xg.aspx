<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Bswb.bmxxedit1_xg" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Button ID="btnSave" runat="server" Text="下一步" />
<asp:ValidationSummary ID="valSum" runat="server" />
<table id="tab1" runat="server"></table>
获学士学位年月 <igtxt:WebDateTimeEdit ID="txthswny" runat="server" />
学士学位证书编号 <asp:TextBox ID="txthxsxwzsbh" runat="server" />
本科毕业证书编号 <asp:TextBox ID="txtbkbyzsbh" runat="server" />
取得本科学历的学习形式 <asp:DropDownList ID="drphbkxlxs" runat="server" />
硕士毕业年月 <igtxt:WebDateTimeEdit ID="txtssbyny" runat="server" />
硕士毕业证书编号 <asp:TextBox ID="txtssbyzsbh" runat="server" />
最后学历 <asp:DropDownList ID="drpzhxl" runat="server" />
在校生注册学号 <asp:TextBox ID="txtzxszcxh" runat="server" />
获学士学位单位 <asp:TextBox ID="txthxsxwdw" runat="server" />
获学士学位单位代码 <asp:TextBox ID="txthxsxwdwm" runat="server" />
本科毕业单位 <asp:TextBox ID="txtbkbydw" runat="server" />
本科毕业单位代码 <asp:TextBox ID="txtbkbydwm" runat="server" />
获硕士学位单位 <asp:TextBox ID="txthssxwdw" runat="server" />
获硕士学位单位代码 <asp:TextBox ID="txthssxwdwm" runat="server" />
获硕士学位年月 <igtxt:WebDateTimeEdit ID="txthssxwny" runat="server" />
本科毕业年月 <igtxt:WebDateTimeEdit ID="txtbkbyny" runat="server" />
<asp:Button ID="btnback" runat="server" Text="上一步" />
硕士毕业专业代码 <asp:TextBox ID="txtssbyzym" runat="server" />
获硕士学位方式 <asp:DropDownList ID="drphssxwfs" runat="server" />
硕士学位证书编号 <asp:TextBox ID="txthssxwzsbh" runat="server" />
硕士毕业单位 <asp:TextBox ID="txtssbydw" runat="server" />
硕士毕业单位代码 <asp:TextBox ID="txtssbydwm" runat="server" />
硕士毕业专业 <asp:TextBox ID="txtssbyzy" runat="server" />
获硕士学位专业代码 <asp:TextBox ID="txthssxwzym" runat="server" />
获硕士学位专业 <asp:TextBox ID="txthssxwzy" runat="server" />
最后学位 <asp:TextBox ID="txtzhxw" runat="server" />
最后学位代码 <asp:TextBox ID="txtzhxwm" runat="server" />
本科毕业专业 <asp:TextBox ID="txtbkbyzy" runat="server" />
本科毕业专业代码 <asp:TextBox ID="txtbkbyzym" runat="server" />
获学士学位专业 <asp:TextBox ID="txthxsxwzy" runat="server" />
获学士学位专业代码 <asp:TextBox ID="txthxsxwzym" runat="server" />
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
获博士学位单位 <asp:TextBox ID="txthbsxwdw" runat="server" />
获博士学位单位代码 <asp:TextBox ID="txthbsxwdwm" runat="server" />
获博士学位专业 <asp:TextBox ID="txthbsxwzy" runat="server" />
获博士学位专业代码 <asp:TextBox ID="txthbsxwzym" runat="server" />
博士毕业单位 <asp:TextBox ID="txtbsbydw" runat="server" />
博士毕业单位代码 <asp:TextBox ID="txtbsbydwm" runat="server" />
获博士学位年月 <igtxt:WebDateTimeEdit ID="txthbsxwny" runat="server" />
博士毕业年月 <igtxt:WebDateTimeEdit ID="txtbsbyny" runat="server" />
</form>
</body>
</html>
