<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.UnitInfoPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:LinkButton ID="cmdAdd" runat="server" Text="保存" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:TextBox ID="txtlxbm" runat="server" />
<asp:TextBox ID="txtdwdz" runat="server" />
<asp:TextBox ID="txtyzbm" runat="server" />
<asp:TextBox ID="txtlxdh" runat="server" />
<asp:TextBox ID="txtcz" runat="server" />
<asp:TextBox ID="txtemail" runat="server" />
<asp:TextBox ID="txtfzr" runat="server" />
<asp:TextBox ID="txttbr" runat="server" />
<asp:TextBox ID="txtzsnd" runat="server" />
<asp:CheckBox ID="chkbmd" runat="server" />
<asp:TextBox ID="txtbmddm" runat="server" />
<asp:CheckBox ID="chksfzsbsyjs" runat="server" />
<asp:TextBox ID="txtpydwkhh" runat="server" />
<asp:TextBox ID="txtpydwyhhm" runat="server" />
<asp:TextBox ID="txtpydwyhzh" runat="server" />
<asp:TextBox ID="txtcjtzdbzxx" runat="server" />
<asp:TextBox ID="txtbz" runat="server" />
<asp:TextBox ID="txtdwmc" runat="server" />
<asp:TextBox ID="txtdwdm" runat="server" />
<asp:TextBox ID="txtpydwmc" runat="server" />
<asp:TextBox ID="txtfslqpzjr" runat="server" />
<asp:TextBox ID="txtfslqtyr" runat="server" />
<asp:Label ID="lbldwdm1" runat="server" />
<asp:CheckBox ID="chkwstj" runat="server" />
<asp:ValidationSummary ID="valSum" runat="server" />
</form>
</body>
</html>
