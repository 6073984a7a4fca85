<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.UniversityCodePage" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:Label ID="lblNum" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" ShowFooter="true" AllowPaging="true" PageSize="15">
<Columns>
<asp:TemplateColumn HeaderText="高校代码"><ItemTemplate><asp:Label ID="lbldwdm" runat="server" Text='<%# Eval("yxdm") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtdwdm1" runat="server" Text='<%# Eval("yxdm") %>' /><asp:TextBox ID="txtdwdm11" runat="server" Visible="false" Text='<%# Eval("yxdm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtdwdm" runat="server" onchange="this.form[this.name+'12'].value=this.value" /><asp:TextBox ID="txtdwdm12" runat="server" style="display:none" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="高校名称"><ItemTemplate><%# Eval("yxmc") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtdwmc1" runat="server" Text='<%# Eval("yxmc") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtdwmc" runat="server" /></FooterTemplate></asp:TemplateColumn>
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
