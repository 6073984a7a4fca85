<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.ReceiptSummaryPage" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:TextBox ID="CandidateNoBox" runat="server" />
<asp:CheckBox ID="MailingAddressCheck" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
<igtxt:WebDateTimeEdit ID="StartDatePicker" runat="server" />
<igtxt:WebDateTimeEdit ID="EndDatePicker" runat="server" />
</form>
</body>
</html>
