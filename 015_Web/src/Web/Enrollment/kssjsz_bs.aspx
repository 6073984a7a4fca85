<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.ExamTimeSettingsPage" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="Period1Time" runat="server" />
<asp:TextBox ID="Period2Time" runat="server" />
<asp:TextBox ID="Period3Time" runat="server" />
<asp:TextBox ID="Period4Time" runat="server" />
<asp:TextBox ID="Period5Time" runat="server" />
<asp:ImageButton ID="btsave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="btnexit" runat="server" AlternateText="退出" />
<igtxt:WebDateTimeEdit ID="Period1Date" runat="server" />
<igtxt:WebDateTimeEdit ID="Period2Date" runat="server" />
<igtxt:WebDateTimeEdit ID="Period3Date" runat="server" />
<igtxt:WebDateTimeEdit ID="Period4Date" runat="server" />
<igtxt:WebDateTimeEdit ID="Period6Date" runat="server" />
<asp:TextBox ID="Period6Time" runat="server" />
<igtxt:WebDateTimeEdit ID="Period5Date" runat="server" />
</form>
</body>
</html>
