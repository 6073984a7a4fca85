<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.ExamSubjectPrintPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="Label3" runat="server" />
<asp:RadioButton ID="rdodk" runat="server" />
<asp:RadioButton ID="SubjectRangeRadio" runat="server" />
<asp:DropDownList ID="SubjectList" runat="server" AutoPostBack="true" />
<asp:TextBox ID="StartNumberBox" runat="server" />
<asp:CheckBox ID="PrintNamesCheck" runat="server" />
<asp:TextBox ID="EndNumberBox" runat="server" />
<asp:RadioButton ID="ExcludeAbsentRadio" runat="server" />
<asp:RadioButton ID="PrintAbsentRadio" runat="server" />
<asp:RadioButton ID="PrintAllRadio" runat="server" />
<asp:Label ID="Label2" runat="server" />
<asp:RadioButton ID="FacultyFilterRadio" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="FacultyList" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:RadioButton ID="ClassFilterRadio" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="YearList" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="ClassList" runat="server" />
</form>
</body>
</html>
