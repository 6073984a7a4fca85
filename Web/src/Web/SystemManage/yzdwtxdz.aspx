<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.PostalUnitAddressPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:Label ID="lblNum" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" ShowFooter="true" AllowPaging="true" PageSize="15">
<Columns>
<asp:TemplateColumn HeaderText="单位代码"><ItemTemplate><asp:Label ID="lbldwdm" runat="server" Text='<%# Eval("dwdm") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtdwdm1" runat="server" Text='<%# Eval("dwdm") %>' /><asp:TextBox ID="txtdwdm11" runat="server" Visible="false" Text='<%# Eval("dwdm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtdwdm" runat="server" onchange="this.form[this.name+'12'].value=this.value" /><asp:TextBox ID="txtdwdm12" runat="server" style="display:none" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="单位名称"><ItemTemplate><%# Eval("dwmc") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtdwmc1" runat="server" Text='<%# Eval("dwmc") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtdwmc" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="联系部门"><ItemTemplate><%# Eval("lxbm") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtlxbm1" runat="server" Text='<%# Eval("lxbm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtlxbm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="地址"><ItemTemplate><%# Eval("dz") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtdz1" runat="server" Text='<%# Eval("dz") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtdz" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="邮政编码"><ItemTemplate><%# Eval("yzbm") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtyzbm1" runat="server" Text='<%# Eval("yzbm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtyzbm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="联系人"><ItemTemplate><%# Eval("lxr") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtlxr1" runat="server" Text='<%# Eval("lxr") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtlxr" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="联系电话"><ItemTemplate><%# Eval("lxdh") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtlxdh1" runat="server" Text='<%# Eval("lxdh") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtlxdh" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="移动电话"><ItemTemplate><%# Eval("yddh") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtyddh1" runat="server" Text='<%# Eval("yddh") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtyddh" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="传真"><ItemTemplate><%# Eval("fax") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtfax1" runat="server" Text='<%# Eval("fax") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtfax" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="电子邮件"><ItemTemplate><%# Eval("email") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtemail1" runat="server" Text='<%# Eval("email") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtemail" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdEdit" runat="server" CommandName="Edit" Text="修改" /></ItemTemplate><EditItemTemplate><asp:LinkButton ID="cmdUpdate" runat="server" CommandName="Update" Text="保存" /> <asp:LinkButton ID="cmdCancel" runat="server" CommandName="Cancel" Text="取消" /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate><FooterTemplate><asp:LinkButton ID="cmdAddRow" runat="server" CommandName="Update" Text="添加" /></FooterTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入" />
导入文件 <input type="file" id="upFile" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
</form>
</body>
</html>
