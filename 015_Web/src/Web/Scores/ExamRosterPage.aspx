<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.ExamRosterPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:RadioButton ID="rdodk" runat="server" />
<asp:RadioButton ID="SubjectRangeRadio" runat="server" />
<asp:DropDownList ID="SubjectDropDown" runat="server" AutoPostBack="true" />
<asp:TextBox ID="StartCandidateBox" runat="server" />
<asp:CheckBox ID="PrintNameCheck" runat="server" />
<asp:TextBox ID="EndCandidateBox" runat="server" />
<asp:RadioButton ID="NoAbsenceListRadio" runat="server" />
<asp:RadioButton ID="PrintAbsenceListRadio" runat="server" />
<asp:RadioButton ID="PrintAllRadio" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:RadioButton ID="CustomCollegeRadio" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="CollegeDropDown" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:RadioButton ID="CollegeOptionRadio" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
