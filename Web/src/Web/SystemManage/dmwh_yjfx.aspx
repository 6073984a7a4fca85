<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.dmwh_yjfx" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:Label ID="lblNum" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:HyperLink ID="lnkExit" runat="server" />
<input type="image" id="Image2" runat="server" alt="查询" />
专业 <asp:DropDownList ID="drpzy" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入" />
导入文件 <input type="file" id="upFile" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" ShowFooter="true" AllowPaging="true" PageSize="15">
<Columns>
<asp:TemplateColumn HeaderText="研究方向码"><ItemTemplate><asp:Label ID="lbldm1" runat="server" Visible="false" Text='<%# Eval("id") %>' /><%# Eval("yjfxm") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtdm11" runat="server" Visible="false" Text='<%# Eval("id") %>' /><asp:TextBox ID="txtdm1" runat="server" Text='<%# Eval("yjfxm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtdm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="研究方向名称"><ItemTemplate><%# Eval("yjfxmc") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtmc1" runat="server" Text='<%# Eval("yjfxmc") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtmc" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="专业代码"><ItemTemplate><%# Eval("zydm") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtzydm1" runat="server" Text='<%# Eval("zydm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtzydm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="提交"><ItemTemplate><asp:Label ID="lbltjbj" runat="server" Text='<%# Eval("tjbj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="Linkbutton3" runat="server" CommandName="Edit" Text="修改" /></ItemTemplate><EditItemTemplate><asp:LinkButton ID="cmdUpdate" runat="server" CommandName="Update" Text="保存" /> <asp:LinkButton ID="cmdCancel" runat="server" CommandName="Cancel" Text="取消" /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate><FooterTemplate><asp:LinkButton ID="cmdAddRow" runat="server" CommandName="Update" Text="添加" /></FooterTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<table><tr id="HtmlTr" runat="server"></tr></table>
<asp:LinkButton ID="btntj" runat="server" Text="提交" />
</form>
</body>
</html>
