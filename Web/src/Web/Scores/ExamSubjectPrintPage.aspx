<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.ExamSubjectPrintPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="Label3" runat="server" />
单科 <asp:RadioButton ID="rdodk" runat="server" />
科目范围 <asp:RadioButton ID="SubjectRangeRadio" runat="server" />
考试科目 <asp:DropDownList ID="SubjectList" runat="server" AutoPostBack="true" />
开始科目代码 <asp:TextBox ID="StartNumberBox" runat="server" />
打印姓名 <asp:CheckBox ID="PrintNamesCheck" runat="server" />
结束科目代码 <asp:TextBox ID="EndNumberBox" runat="server" />
不打印缺考违纪 <asp:RadioButton ID="ExcludeAbsentRadio" runat="server" />
只打印缺考违纪 <asp:RadioButton ID="PrintAbsentRadio" runat="server" />
全部打印 <asp:RadioButton ID="PrintAllRadio" runat="server" />
<asp:Label ID="Label2" runat="server" />
按院系 <asp:RadioButton ID="FacultyFilterRadio" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="FacultyList" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
<asp:HyperLink ID="lnkExit" runat="server" />
按报名点 <asp:RadioButton ID="ClassFilterRadio" runat="server" AutoPostBack="true" />
年度 <asp:DropDownList ID="YearList" runat="server" AutoPostBack="true" />
报名点 <asp:DropDownList ID="ClassList" runat="server" />
</form>
</body>
</html>
