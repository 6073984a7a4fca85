<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.ScoreTransferPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true">
<PagerStyle Visible="false" />
<Columns>
<asp:TemplateColumn HeaderText="考生编号" SortExpression="ksbh"><ItemTemplate><asp:Label ID="lblksbh" runat="server" Text='<%# Eval("ksbh") %>' /></ItemTemplate><EditItemTemplate><asp:Label ID="lblksbh" runat="server" Text='<%# Eval("ksbh") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" ReadOnly="true" />
<asp:TemplateColumn HeaderText="科目代码" SortExpression="kskmdm"><ItemTemplate><asp:Label ID="lblkskmdm" runat="server" Text='<%# Eval("kskmdm") %>' /></ItemTemplate><EditItemTemplate><asp:Label ID="lblkskmdm" runat="server" Text='<%# Eval("kskmdm") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="kskmmc" HeaderText="科目名称" SortExpression="kskmmc" ReadOnly="true" />
<asp:TemplateColumn HeaderText="成绩一" SortExpression="cj1"><ItemTemplate><%# Eval("cj1") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtcj1" runat="server" Text='<%# Eval("cj1") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="成绩二" SortExpression="cj2"><ItemTemplate><%# Eval("cj2") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtcj2" runat="server" Text='<%# Eval("cj2") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdEdit" runat="server" CommandName="Edit" Text="修改" /></ItemTemplate><EditItemTemplate><asp:LinkButton ID="cmdUpdate" runat="server" CommandName="Update" Text="保存" /> <asp:LinkButton ID="cmdCancel" runat="server" CommandName="Cancel" Text="取消" /></EditItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Label ID="RecordCountLabel" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
考试科目 <asp:DropDownList ID="SubjectDropDown" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="转入" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="校验" />
</form>
</body>
</html>
