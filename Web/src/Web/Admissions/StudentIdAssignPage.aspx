<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.StudentIdAssignPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="RecordCountLabel" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:TemplateColumn><ItemTemplate>学号 <asp:TextBox ID="txtxh" runat="server" MaxLength="6" Text='<%# DataBinder.Eval(Container.DataItem,"xh") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="ksbh" ReadOnly="true" />
<asp:BoundColumn DataField="xm" ReadOnly="true" />
<asp:BoundColumn DataField="lqlb" ReadOnly="true" />
<asp:BoundColumn DataField="lqds" ReadOnly="true" />
<asp:BoundColumn DataField="lqzymc" ReadOnly="true" />
</Columns>
</asp:DataGrid>
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
院系 <asp:DropDownList ID="FacultyList" runat="server" AutoPostBack="true" />
<input type="image" id="Image3" runat="server" alt="查询" />
<input type="image" id="Image1" runat="server" alt="自动分配" />
<asp:LinkButton ID="ExportDataButton" runat="server" Text="导出数据" />
<asp:LinkButton ID="cmdsave" runat="server" Text="保存" />
考试方式 <asp:DropDownList ID="ExamTypeList" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="binClear" runat="server" Text="清除" />
起始学号 <asp:TextBox ID="ExamNoTextBox" runat="server" />
</form>
</body>
</html>
