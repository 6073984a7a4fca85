<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.DeclarationPublishPage" %>
<%@ Register TagPrefix="FTB" Namespace="FreeTextBoxControls" Assembly="Stubs.WebControls" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
笔试总分 <asp:TextBox ID="txtbszf" runat="server" />
笔试系数 <asp:TextBox ID="txtbsxs" runat="server" />
面试总分 <asp:TextBox ID="txtmszf" runat="server" />
面试系数 <asp:TextBox ID="txtmsxs" runat="server" />
折算分数 <asp:TextBox ID="txtzsfs" runat="server" />
修改口语总分 <asp:TextBox ID="txtkyzff" runat="server" />
修改口语系数 <asp:TextBox ID="txtkyxss" runat="server" />
口语总分 <asp:TextBox ID="txtkyzf" runat="server" />
口语系数 <asp:TextBox ID="txtkyxs" runat="server" />
修改听力系数 <asp:TextBox ID="txttlxss" runat="server" />
修改备注 <asp:TextBox ID="txtbzz" runat="server" />
听力系数 <asp:TextBox ID="txttlxs" runat="server" />
备注 <asp:TextBox ID="txtbz" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
听力总分 <asp:TextBox ID="txttlzf" runat="server" />
<asp:RadioButton ID="rdo1" runat="server" />
<asp:RadioButton ID="rdo2" runat="server" />
是否推免生 <asp:CheckBox ID="chksftms" runat="server" />
考试方式 <asp:DropDownList ID="drpksfs" runat="server" />
院系 <asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
面试时间 <asp:TextBox ID="txtsj" runat="server" />
面试地点 <asp:TextBox ID="txtdd" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:LinkButton ID="btntj" runat="server" Text="提交" />
<asp:LinkButton ID="cmdAdd" runat="server" Text="保存" />
<asp:Button ID="btnUrl" runat="server" Text="院系情况" />
复试通知 <FTB:FreeTextBox ID="txtFstz" runat="server" />
复试须知 <FTB:FreeTextBox ID="txtfsxz" runat="server" />
出生日期 <igtxt:WebDateTimeEdit ID="txtcsrq" runat="server" />
</form>
</body>
</html>
