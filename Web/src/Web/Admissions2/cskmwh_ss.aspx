<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.CourseSubjectPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:Label ID="lblNum" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="15">
<Columns>
<asp:TemplateColumn HeaderText="科目代码"><ItemTemplate><asp:Label ID="lbldm" runat="server" Text='<%# Eval("kmdm") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="kmmc" HeaderText="科目名称" />
<asp:BoundColumn DataField="mfz" HeaderText="满分值" />
<asp:BoundColumn DataField="mtyxmc" HeaderText="命题院系" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
数据文件 <input type="file" id="upFile" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入" />
年度 <asp:DropDownList ID="DropYear" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="DropFaculty" runat="server" AutoPostBack="true" />
<input type="image" id="Image2" runat="server" alt="刷新" />
科目名称 <asp:TextBox ID="TxtCourseName" runat="server" />
科目代码 <asp:TextBox ID="TxtCourseCode" runat="server" />
<asp:Button ID="btnSave" runat="server" Text="保存" />
</form>
</body>
</html>
