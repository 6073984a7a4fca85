<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.ExemptionApplicationSettings" %>
<%@ Register TagPrefix="FTB" Namespace="FreeTextBoxControls" Assembly="Stubs.WebControls" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:LinkButton ID="cmdAdd" runat="server" Text="保存" />
<asp:HyperLink ID="lnkExit" runat="server" />
允许查看 <asp:RadioButton ID="ShowOnRadio" runat="server" />
不允许查看 <asp:RadioButton ID="ShowOffRadio" runat="server" />
申请说明 <FTB:FreeTextBox ID="txtContext" runat="server" />
申请开始日期 <igtxt:WebDateTimeEdit ID="ApplyStartDateBox" runat="server" />
申请截止日期 <igtxt:WebDateTimeEdit ID="ApplyEndDateBox" runat="server" />
申请网址 <asp:TextBox ID="txtUrl" runat="server" />
文件 <input type="file" id="upFile" runat="server" />
文件名 <asp:TextBox ID="txtfilename" runat="server" />
<asp:ValidationSummary ID="valSum" runat="server" />
<asp:Button ID="btnDel" runat="server" Text="删除" />
</form>
</body>
</html>
