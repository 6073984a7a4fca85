<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.ReceiptStatusPage" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
考生编号 <asp:TextBox ID="CandidateNoBox" runat="server" />
通讯地址 <asp:CheckBox ID="MailingAddressCheck" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
开始日期 <igtxt:WebDateTimeEdit ID="StartDatePicker" runat="server" />
结束日期 <igtxt:WebDateTimeEdit ID="EndDatePicker" runat="server" />
</form>
</body>
</html>
