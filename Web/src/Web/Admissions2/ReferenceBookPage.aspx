<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.ReferenceBookPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
院系 <asp:DropDownList ID="FacultyDropDown" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true">
<Columns>
<asp:BoundColumn DataField="kskmdm" HeaderText="考试科目代码" SortExpression="kskmdm" />
<asp:BoundColumn DataField="kskmmc" HeaderText="考试科目名称" SortExpression="kskmmc" />
<asp:TemplateColumn HeaderText="参考书目" SortExpression="cksm"><ItemTemplate><asp:TextBox ID="txtcksm" runat="server" TextMode="MultiLine" Text='<%# Eval("cksm") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="提交" SortExpression="tjbj"><ItemTemplate><asp:Label ID="lbltjbj" runat="server" Text='<%# Eval("tjbj") %>' /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:LinkButton ID="btnSave" runat="server" Text="保存" />
<asp:LinkButton ID="SubmitButton" runat="server" Text="提交" />
<asp:LinkButton ID="cmdPint" runat="server" Text="打印" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
<input type="image" id="Image3" runat="server" alt="查询" />
</form>
</body>
</html>
