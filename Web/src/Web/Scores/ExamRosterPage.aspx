<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.ExamRosterPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="Label3" runat="server" />
单科 <asp:RadioButton ID="rdodk" runat="server" />
科目范围 <asp:RadioButton ID="SubjectRangeRadio" runat="server" />
考试科目 <asp:DropDownList ID="SubjectDropDown" runat="server" AutoPostBack="true" />
开始科目代码 <asp:TextBox ID="StartCandidateBox" runat="server" />
打印姓名 <asp:CheckBox ID="PrintNameCheck" runat="server" />
结束科目代码 <asp:TextBox ID="EndCandidateBox" runat="server" />
不打印缺考违纪 <asp:RadioButton ID="NoAbsenceListRadio" runat="server" />
只打印缺考违纪 <asp:RadioButton ID="PrintAbsenceListRadio" runat="server" />
全部打印 <asp:RadioButton ID="PrintAllRadio" runat="server" />
<asp:Label ID="Label2" runat="server" />
按院系 <asp:RadioButton ID="CustomCollegeRadio" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
<asp:HyperLink ID="lnkExit" runat="server" />
按报名点 <asp:RadioButton ID="CollegeOptionRadio" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
