<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.ScoreEntryPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowSorting="true"><Columns><asp:BoundColumn DataField="ksbh" HeaderText="ksbh" SortExpression="ksbh" /><asp:BoundColumn DataField="xm" HeaderText="xm" SortExpression="xm" /><asp:TemplateColumn HeaderText="cj"><ItemTemplate><asp:TextBox ID="txtCJ" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "cj") %>' /></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<asp:LinkButton ID="cmdsave" runat="server" Text="保存" />
成绩 <asp:CheckBox ID="ScoreCheckBox" runat="server" />
<asp:Label ID="RecordCountLabel" runat="server" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
考试科目 <asp:DropDownList ID="SubjectDropDown" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
