<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.ApplicationReviewPage3" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="drpzy" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
<asp:TextBox ID="txtbszf" runat="server" />
<asp:TextBox ID="txtbsxs" runat="server" />
<asp:TextBox ID="txtmszf" runat="server" />
<asp:TextBox ID="txtmsxs" runat="server" />
<asp:TextBox ID="txtzsfs" runat="server" />
<asp:TextBox ID="txtkyzff" runat="server" />
<asp:TextBox ID="txtkyxss" runat="server" />
<asp:TextBox ID="txtkyzf" runat="server" />
<asp:TextBox ID="txtkyxs" runat="server" />
<asp:TextBox ID="txttlxss" runat="server" />
<asp:TextBox ID="txtbzz" runat="server" />
<asp:TextBox ID="txttlxs" runat="server" />
<asp:TextBox ID="txtbz" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
<asp:TextBox ID="txttlzf" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DropDownList ID="drpnd" runat="server" />
<asp:RadioButton ID="rdo1" runat="server" />
<asp:RadioButton ID="rdo2" runat="server" />
<asp:CheckBox ID="chksftms" runat="server" />
<asp:DropDownList ID="drpksfs" runat="server" />
<asp:RadioButton ID="rdows" runat="server" />
<asp:RadioButton ID="rdoys" runat="server" />
<asp:TextBox ID="txtksbh" runat="server" />
<input type="image" id="Image5" runat="server" alt="撤消" />
<input type="image" id="Image4" runat="server" alt="审核不合格" />
<asp:DropDownList ID="drpsqzt" runat="server" />
<asp:DropDownList ID="drpksly" runat="server" />
<igtxt:WebDateTimeEdit ID="txtcsrq" runat="server" />
</form>
</body>
</html>
