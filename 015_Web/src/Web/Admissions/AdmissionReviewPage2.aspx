<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.AdmissionReviewPage2" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DropDownList ID="CollegeList" runat="server" AutoPostBack="true" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:RadioButton ID="rdoys" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="Ibselect" runat="server" />
<asp:RadioButton ID="Rdows" runat="server" AutoPostBack="true" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:DropDownList ID="ExamTypeList" runat="server" AutoPostBack="true" />
<asp:Button ID="ReviewButton" runat="server" />
<asp:Button ID="Button1" runat="server" />
<asp:TextBox ID="ExamNumberBox" runat="server" />
<asp:DropDownList ID="YearList" runat="server" AutoPostBack="true" />
<webdiyer:AspNetPager ID="pager" runat="server" />
</form>
</body>
</html>
