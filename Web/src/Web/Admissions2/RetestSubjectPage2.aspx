<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.RetestSubjectPage2" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:Label ID="lblNum" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:HyperLink ID="lnkExit" runat="server" />
<input type="image" id="Image2" runat="server" alt="查询" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:TemplateColumn HeaderText="复试科目代码"><ItemTemplate><asp:Label ID="lblkskmdm" runat="server" Text='<%# Eval("fskmdm") %>' /> <asp:LinkButton ID="LinkButton6" runat="server" OnClick="LinkButton6_Click" Text="使用院系" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="fskmmc" HeaderText="复试科目名称" />
</Columns>
</asp:DataGrid>
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入" />
数据文件 <input type="file" id="upFile" runat="server" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
</form>
</body>
</html>
