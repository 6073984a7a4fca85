<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.UnitInfoPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:LinkButton ID="cmdAdd" runat="server" Text="保存" />
<asp:HyperLink ID="lnkExit" runat="server" />
联系部门 <asp:TextBox ID="txtlxbm" runat="server" />
单位地址 <asp:TextBox ID="txtdwdz" runat="server" />
邮政编码 <asp:TextBox ID="txtyzbm" runat="server" />
联系电话 <asp:TextBox ID="txtlxdh" runat="server" />
传真 <asp:TextBox ID="txtcz" runat="server" />
电子邮箱 <asp:TextBox ID="txtemail" runat="server" />
负责人 <asp:TextBox ID="txtfzr" runat="server" />
填表人 <asp:TextBox ID="txttbr" runat="server" />
招生年度 <asp:TextBox ID="txtzsnd" runat="server" />
本单位是报名点 <asp:CheckBox ID="chkbmd" runat="server" />
报名点代码 <asp:TextBox ID="txtbmddm" runat="server" />
是否招收博士研究生 <asp:CheckBox ID="chksfzsbsyjs" runat="server" />
培养单位开户银行 <asp:TextBox ID="txtpydwkhh" runat="server" />
培养单位银行户名 <asp:TextBox ID="txtpydwyhhm" runat="server" />
培养单位银行账号 <asp:TextBox ID="txtpydwyhzh" runat="server" />
成绩通知单备注信息 <asp:TextBox ID="txtcjtzdbzxx" runat="server" />
备注 <asp:TextBox ID="txtbz" runat="server" />
单位名称 <asp:TextBox ID="txtdwmc" runat="server" />
单位代码 <asp:TextBox ID="txtdwdm" runat="server" />
培养单位名称 <asp:TextBox ID="txtpydwmc" runat="server" />
复试录取批准人 <asp:TextBox ID="txtfslqpzjr" runat="server" />
复试录取同意人 <asp:TextBox ID="txtfslqtyr" runat="server" />
<asp:Label ID="lbldwdm1" runat="server" />
网上调剂 <asp:CheckBox ID="chkwstj" runat="server" />
<asp:ValidationSummary ID="valSum" runat="server" />
</form>
</body>
</html>
