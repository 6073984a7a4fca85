<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.ExamRosterPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:RadioButton ID="rdodk" runat="server" />
<asp:RadioButton ID="SubjectRangeRadio" runat="server" />
考试科目 <asp:DropDownList ID="SubjectDropDown" runat="server" AutoPostBack="true" />
开始科目代码 <asp:TextBox ID="StartCandidateBox" runat="server" />
打印姓名 <asp:CheckBox ID="PrintNameCheck" runat="server" />
结束科目代码 <asp:TextBox ID="EndCandidateBox" runat="server" />
<asp:RadioButton ID="NoAbsenceListRadio" runat="server" />
<asp:RadioButton ID="PrintAbsenceListRadio" runat="server" />
<asp:RadioButton ID="PrintAllRadio" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:RadioButton ID="CustomCollegeRadio" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:RadioButton ID="CollegeOptionRadio" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
