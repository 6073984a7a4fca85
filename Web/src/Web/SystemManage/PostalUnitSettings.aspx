<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.PostalUnitSettings" %>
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
<asp:TemplateColumn HeaderText="主管部门码"><ItemTemplate><%# Eval("zgbmm") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtzgbmm1" runat="server" Text='<%# Eval("zgbmm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtzgbmm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="主管部门"><ItemTemplate><%# Eval("zgbm") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtzgbm1" runat="server" Text='<%# Eval("zgbm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtzgbm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="性质类别码"><ItemTemplate><%# Eval("xzlbm") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtxzlbm1" runat="server" Text='<%# Eval("xzlbm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtxzlbm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="性质类别"><ItemTemplate><%# Eval("xzlb") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtxzlb1" runat="server" Text='<%# Eval("xzlb") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtxzlb" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="层次类别码"><ItemTemplate><%# Eval("cclbm") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtcclbm1" runat="server" Text='<%# Eval("cclbm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtcclbm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="层次类别"><ItemTemplate><%# Eval("cclb") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtcclb1" runat="server" Text='<%# Eval("cclb") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtcclb" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="所在省市码"><ItemTemplate><%# Eval("szssm") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtszssm1" runat="server" Text='<%# Eval("szssm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtszssm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="所在省市"><ItemTemplate><%# Eval("szss") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtszss1" runat="server" Text='<%# Eval("szss") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtszss" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdEdit" runat="server" CommandName="Edit" Text="修改" /></ItemTemplate><EditItemTemplate><asp:LinkButton ID="cmdUpdate" runat="server" CommandName="Update" Text="保存" /> <asp:LinkButton ID="cmdCancel" runat="server" CommandName="Cancel" Text="取消" /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate><FooterTemplate><asp:LinkButton ID="cmdAddRow" runat="server" CommandName="Update" Text="添加" /></FooterTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入单位" />
单位文件 <input type="file" id="upFile" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:ImageButton ID="Imagebutton2" runat="server" AlternateText="导入分类" />
分类文件 <input type="file" id="upFile1" runat="server" />
</form>
</body>
</html>
