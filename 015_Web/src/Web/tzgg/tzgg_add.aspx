<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.tzgg.tzgg_add" %>
<%@ Register TagPrefix="FTB" Namespace="FreeTextBoxControls" Assembly="Stubs.WebControls" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:LinkButton ID="cmdAdd" runat="server" Text="发布" />
<asp:TextBox ID="txttm" runat="server" />
<FTB:FreeTextBox ID="txtContext" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<input type="file" id="upFile" runat="server" />
<asp:CheckBoxList ID="ChkListYx" runat="server" />
<asp:CheckBox ID="ChkAll" runat="server" AutoPostBack="true" />
<igtxt:WebDateTimeEdit ID="txtfbrq" runat="server" />
</form>
</body>
</html>
