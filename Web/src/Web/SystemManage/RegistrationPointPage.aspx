<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.RegistrationPointPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:Label ID="lblNum" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" ShowFooter="true" AllowPaging="true" PageSize="15">
<PagerStyle Visible="false" />
<Columns>
<asp:TemplateColumn HeaderText="报名点代码"><ItemTemplate><asp:Label ID="lblbmddm" runat="server" Text='<%# Eval("bmddm") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtbmddm1" runat="server" Text='<%# Eval("bmddm") %>' /><asp:TextBox ID="txtbmddm11" runat="server" Visible="false" Text='<%# Eval("bmddm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtbmddm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="报名点名称"><ItemTemplate><%# Eval("bmdmc") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtbmdmc1" runat="server" Text='<%# Eval("bmdmc") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtbmdmc" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="联系人单位"><ItemTemplate><%# Eval("lxbm") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtlxbm1" runat="server" Text='<%# Eval("lxbm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtlxbm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="地址"><ItemTemplate><%# Eval("dz") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtdz1" runat="server" Text='<%# Eval("dz") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtdz" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="邮编"><ItemTemplate><%# Eval("yb") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtyb1" runat="server" Text='<%# Eval("yb") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtyb" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="电话"><ItemTemplate><%# Eval("dh") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtdh1" runat="server" Text='<%# Eval("dh") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtdh" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="传真"><ItemTemplate><%# Eval("cz") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtcz1" runat="server" Text='<%# Eval("cz") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtcz" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="联系人"><ItemTemplate><%# Eval("lxr") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtlxr1" runat="server" Text='<%# Eval("lxr") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtlxr" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="电子信箱"><ItemTemplate><%# Eval("dzxx") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtdzxx1" runat="server" Text='<%# Eval("dzxx") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtdzxx" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdEdit" runat="server" CommandName="Edit" Text="修改" /></ItemTemplate><EditItemTemplate><asp:LinkButton ID="cmdUpdate" runat="server" CommandName="Update" Text="保存" /> <asp:LinkButton ID="cmdCancel" runat="server" CommandName="Cancel" Text="取消" /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate><FooterTemplate><asp:LinkButton ID="cmdAddRow" runat="server" CommandName="Update" Text="添加" /></FooterTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
报名点代码或名称 <asp:TextBox ID="SearchTextBox" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入" />
导入文件 <input type="file" id="upFile" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
</form>
</body>
</html>
