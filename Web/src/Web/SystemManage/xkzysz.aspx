<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.MajorSettingPage" %>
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
<asp:TemplateColumn HeaderText="专业代码"><ItemTemplate><asp:Label ID="lblzydm" runat="server" Text='<%# Eval("zydm") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtzydm1" runat="server" Text='<%# Eval("zydm") %>' /><asp:TextBox ID="txtzydm11" runat="server" Visible="false" Text='<%# Eval("zydm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtzydm" runat="server" onchange="this.form[this.name+'12'].value=this.value" /><asp:TextBox ID="txtzydm12" runat="server" style="display:none" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="专业名称"><ItemTemplate><%# Eval("zymc") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtzymc1" runat="server" Text='<%# Eval("zymc") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtzymc" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="原专业代码"><ItemTemplate><%# Eval("yzydm") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtyzydm1" runat="server" Text='<%# Eval("yzydm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtyzydm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="一级学科代码"><ItemTemplate><%# Eval("yjxkdm") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtyjxkdm1" runat="server" Text='<%# Eval("yjxkdm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtyjxkdm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="一级学科名称"><ItemTemplate><%# Eval("yjxkmc") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtyjxkmc1" runat="server" Text='<%# Eval("yjxkmc") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtyjxkmc" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="门类代码"><ItemTemplate><%# Eval("mldm") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtmldm1" runat="server" Text='<%# Eval("mldm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtmldm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="门类名称"><ItemTemplate><%# Eval("mlmc") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtmlmc1" runat="server" Text='<%# Eval("mlmc") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtmlmc" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdEdit" runat="server" CommandName="Edit" Text="修改" /></ItemTemplate><EditItemTemplate><asp:LinkButton ID="cmdUpdate" runat="server" CommandName="Update" Text="保存" /> <asp:LinkButton ID="cmdCancel" runat="server" CommandName="Cancel" Text="取消" /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate><FooterTemplate><asp:LinkButton ID="cmdAddRow" runat="server" CommandName="Update" Text="添加" /></FooterTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入" />
导入文件 <input type="file" id="upFile" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
门类 <asp:DropDownList ID="CategoryList" runat="server" AutoPostBack="true" />
一级学科 <asp:DropDownList ID="DisciplineList" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorList" runat="server" />
</form>
</body>
</html>
