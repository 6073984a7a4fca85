<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.SubjectCodePage" %>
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
<asp:TemplateColumn HeaderText="科目代码"><ItemTemplate><asp:Label ID="lblkskmdm" runat="server" Text='<%# Eval("kskmdm") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtkskmdm1" runat="server" Text='<%# Eval("kskmdm") %>' /><asp:TextBox ID="txtkskmdm11" runat="server" Visible="false" Text='<%# Eval("kskmdm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtkskmdm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="单元代码"><ItemTemplate><%# Eval("dydm") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtdydm1" runat="server" Text='<%# Eval("dydm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtdydm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="科目名称"><ItemTemplate><%# Eval("kskmmc") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtkskmmc1" runat="server" Text='<%# Eval("kskmmc") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtkskmmc" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="命题院系"><ItemTemplate><%# Eval("mtyxmc") %></ItemTemplate><EditItemTemplate><asp:Label ID="lblmtyx1" runat="server" Visible="false" Text='<%# Eval("mtyx") %>' /><asp:DropDownList ID="drpmtyx1" runat="server" /></EditItemTemplate><FooterTemplate><asp:DropDownList ID="drpmtyx" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="满分值"><ItemTemplate><%# Eval("mfz") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtmfz1" runat="server" Text='<%# Eval("mfz") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtmfz" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="是否实考"><ItemTemplate><%# Eval("sjkm") %></ItemTemplate><EditItemTemplate><asp:Label ID="lblsj1" runat="server" Visible="false" Text='<%# Eval("sjkm") %>' /><asp:CheckBox ID="chksj1" runat="server" /></EditItemTemplate><FooterTemplate><asp:CheckBox ID="chksj1" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdEdit" runat="server" CommandName="Edit" Text="修改" /></ItemTemplate><EditItemTemplate><asp:LinkButton ID="cmdUpdate" runat="server" CommandName="Update" Text="保存" /> <asp:LinkButton ID="cmdCancel" runat="server" CommandName="Cancel" Text="取消" /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate><FooterTemplate><asp:LinkButton ID="cmdAddRow" runat="server" CommandName="Update" Text="添加" /></FooterTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入" />
数据文件 <input type="file" id="upFile" runat="server" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
</form>
</body>
</html>
