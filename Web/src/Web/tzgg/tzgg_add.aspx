<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.tzgg.tzgg_add" %>
<%@ Register TagPrefix="FTB" Namespace="FreeTextBoxControls" Assembly="Stubs.WebControls" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:LinkButton ID="cmdAdd" runat="server" Text="发布" />
标题 <asp:TextBox ID="txttm" runat="server" />
内容 <FTB:FreeTextBox ID="txtContext" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
附件 <input type="file" id="upFile" runat="server" />
院系 <asp:CheckBoxList ID="ChkListYx" runat="server" />
全部院系 <asp:CheckBox ID="ChkAll" runat="server" AutoPostBack="true" />
发布日期 <igtxt:WebDateTimeEdit ID="txtfbrq" runat="server" />
</form>
</body>
</html>
