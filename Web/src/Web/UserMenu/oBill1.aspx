<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.oBill1" %>
<html>
<head id="Head1" runat="server"></head>
<body>
<form id="Form1" runat="server">
<asp:HiddenField ID="h_Flag" runat="server" />
按就诊号 <asp:RadioButton ID="radVisitNo" runat="server" />
就诊号 <asp:TextBox ID="txt_VisitNo" runat="server" />
按病人ID <asp:RadioButton ID="radPatientID" runat="server" />
病人ID <asp:TextBox ID="txt_PatientID" runat="server" />
<asp:ImageButton ID="oBill_btn_Query" runat="server" AlternateText="查询" />
<asp:RadioButton ID="RadioButton3" runat="server" />
发票号 <asp:TextBox ID="txtInvoiceNo" runat="server" />
<asp:ImageButton ID="oBill_imgbtn_Query" runat="server" AlternateText="查询" />
</form>
</body>
</html>
