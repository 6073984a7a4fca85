<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.ExamTimeSettingsYearPage" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
年度 <asp:DropDownList ID="YearDropDown" runat="server" />
第1场考试时间 <asp:TextBox ID="Period1Time" runat="server" />
第2场考试时间 <asp:TextBox ID="Period2Time" runat="server" />
第3场考试时间 <asp:TextBox ID="Period3Time" runat="server" />
第4场考试时间 <asp:TextBox ID="Period4Time" runat="server" />
第5场考试时间 <asp:TextBox ID="Period5Time" runat="server" />
<asp:ImageButton ID="btsave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="btnexit" runat="server" AlternateText="退出" />
第1场考试日期 <igtxt:WebDateTimeEdit ID="Period1Date" runat="server" />
第2场考试日期 <igtxt:WebDateTimeEdit ID="Period2Date" runat="server" />
第3场考试日期 <igtxt:WebDateTimeEdit ID="Period3Date" runat="server" />
第4场考试日期 <igtxt:WebDateTimeEdit ID="Period4Date" runat="server" />
第5场考试日期 <igtxt:WebDateTimeEdit ID="Period5Date" runat="server" />
</form>
</body>
</html>
