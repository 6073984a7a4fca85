<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.ExamSubjectPage3" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblNum" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:HyperLink ID="lnkExit" runat="server" />
<input type="image" id="Image2" runat="server" alt="查询" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" ShowFooter="true" AllowPaging="true" PageSize="15">
<Columns>
<asp:TemplateColumn HeaderText="统考科目代码"><ItemTemplate><asp:Label ID="lblkskmdm" runat="server" Text='<%# Eval("kskmdm") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtkskmdm1" runat="server" Text='<%# Eval("kskmdm") %>' /><asp:TextBox ID="txtkskmdm11" runat="server" Visible="false" Text='<%# Eval("kskmdm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtkskmdm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="统考科目名称"><ItemTemplate><%# Eval("kskmmc") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtkskmmc1" runat="server" Text='<%# Eval("kskmmc") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtkskmmc" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="满分值"><ItemTemplate><%# Eval("mfz") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtmfz1" runat="server" Text='<%# Eval("mfz") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtmfz" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="单考"><ItemTemplate><%# Eval("dkbj1") %></ItemTemplate><EditItemTemplate><asp:CheckBox ID="chkdkbj1" runat="server" Checked='<%# Eval("dkbj").ToString() == "1" %>' /></EditItemTemplate><FooterTemplate><asp:CheckBox ID="chkdkbj" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="dkbj" Visible="false" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdEdit" runat="server" CommandName="Edit" Text="修改" /></ItemTemplate><EditItemTemplate><asp:LinkButton ID="cmdUpdate" runat="server" CommandName="Update" Text="保存" /> <asp:LinkButton ID="cmdCancel" runat="server" CommandName="Cancel" Text="取消" /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate><FooterTemplate><asp:LinkButton ID="cmdAddRow" runat="server" CommandName="Update" Text="添加" /></FooterTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
院系 <asp:DropDownList ID="drpyx" runat="server" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" />
</form>
</body>
</html>
