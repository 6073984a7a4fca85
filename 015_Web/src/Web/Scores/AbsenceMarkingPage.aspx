<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.AbsenceMarkingPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:LinkButton ID="cmdRefresh" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:LinkButton ID="cmdAdd" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateColumn><ItemTemplate><asp:CheckBox ID="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="ksbh" SortExpression="ksbh" ReadOnly="true" />
<asp:BoundColumn DataField="bmh" SortExpression="bmh" ReadOnly="true" />
<asp:BoundColumn DataField="xm" SortExpression="xm" ReadOnly="true" />
<asp:BoundColumn DataField="xb" SortExpression="xb" ReadOnly="true" />
<asp:BoundColumn DataField="zjhm" SortExpression="zjhm" ReadOnly="true" />
<asp:BoundColumn DataField="kmcj" SortExpression="kmcj" ReadOnly="true" />
</Columns>
</asp:DataGrid>
<asp:TextBox ID="ExamNoBox" runat="server" />
<asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="DepartmentDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="Imagebutton1" runat="server" />
<asp:DropDownList ID="SubjectDropDown" runat="server" AutoPostBack="true" />
<asp:Button ID="CancelAbsenceButton" runat="server" />
<asp:Button ID="MarkAbsenceButton" runat="server" />
<asp:Button ID="MarkViolationButton" runat="server" />
<asp:Button ID="CancelViolationButton" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" />
</form>
</body>
</html>
