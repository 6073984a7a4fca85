<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.RetestSubjectPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:Label ID="lblNum" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:HyperLink ID="lnkExit" runat="server" />
<input type="image" id="Image2" runat="server" alt="查询" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" ShowFooter="true" AllowPaging="true" PageSize="15">
<Columns>
<asp:TemplateColumn HeaderText="复试科目代码"><ItemTemplate><asp:Label ID="lblkskmdm" runat="server" Text='<%# Eval("fskmdm") %>' /> <asp:LinkButton ID="LinkButton6" runat="server" OnClick="LinkButton6_Click" Text="使用院系" /></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtkskmdm1" runat="server" Text='<%# Eval("fskmdm") %>' /><asp:TextBox ID="txtkskmdm11" runat="server" Visible="false" Text='<%# Eval("fskmdm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtkskmdm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="复试科目名称"><ItemTemplate><%# Eval("fskmmc") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtkskmmc1" runat="server" Text='<%# Eval("fskmmc") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtkskmmc" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="命题院系"><ItemTemplate><%# Eval("mtyxmc") %></ItemTemplate><EditItemTemplate><asp:Label ID="lblmtyx1" runat="server" Visible="false" Text='<%# Eval("mtyx") %>' /><asp:DropDownList ID="drpmtyx1" runat="server" /></EditItemTemplate><FooterTemplate><asp:DropDownList ID="drpmtyx" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="满分值"><ItemTemplate><%# Eval("mfz") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtmfz1" runat="server" Text='<%# Eval("mfz") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtmfz" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="单考"><ItemTemplate><%# Eval("dkbjmc") %></ItemTemplate><EditItemTemplate><asp:Label ID="lbldkbj1" runat="server" Visible="false" Text='<%# Eval("dkbj") %>' /><asp:CheckBox ID="chkdkbj1" runat="server" Checked='<%# Eval("dkbj").ToString() == "1" %>' /></EditItemTemplate><FooterTemplate><asp:CheckBox ID="chkdkbj" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="bz" HeaderText="备注" ReadOnly="true" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdEdit" runat="server" CommandName="Edit" Text="修改" /></ItemTemplate><EditItemTemplate><asp:LinkButton ID="cmdUpdate" runat="server" CommandName="Update" Text="保存" /> <asp:LinkButton ID="cmdCancel" runat="server" CommandName="Cancel" Text="取消" /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate><FooterTemplate><asp:LinkButton ID="cmdAddRow" runat="server" CommandName="Update" Text="添加" /></FooterTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入" />
数据文件 <input type="file" id="upFile" runat="server" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
</form>
</body>
</html>
