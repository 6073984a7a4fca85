<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.AdministrativeDivisionPage" %>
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
<asp:TemplateColumn HeaderText="区县代码"><ItemTemplate><asp:Label ID="lblqxdm" runat="server" Text='<%# Eval("qxdm") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtqxdm1" runat="server" Text='<%# Eval("qxdm") %>' /><asp:TextBox ID="txtqxdm11" runat="server" Visible="false" Text='<%# Eval("qxdm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtqxdm" runat="server" onchange="this.form[this.name+'12'].value=this.value" /><asp:TextBox ID="txtqxdm12" runat="server" style="display:none" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="区县名称"><ItemTemplate><%# Eval("qxmc") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtqxmc1" runat="server" Text='<%# Eval("qxmc") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtqxmc" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="省市代码"><ItemTemplate><%# Eval("ssdm") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtssdm1" runat="server" Text='<%# Eval("ssdm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtssdm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="省市名称"><ItemTemplate><%# Eval("ssmc") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtssmc1" runat="server" Text='<%# Eval("ssmc") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtssmc" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="地级市代码"><ItemTemplate><%# Eval("djsdm") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtdjsdm1" runat="server" Text='<%# Eval("djsdm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtdjsdm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="地级市名称"><ItemTemplate><%# Eval("djsmc") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtdjsmc1" runat="server" Text='<%# Eval("djsmc") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtdjsmc" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="县级市代码"><ItemTemplate><%# Eval("xjsdm") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtxjsdm1" runat="server" Text='<%# Eval("xjsdm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtxjsdm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="县级市名称"><ItemTemplate><%# Eval("xjsmc") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtxjsmc1" runat="server" Text='<%# Eval("xjsmc") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtxjsmc" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdEdit" runat="server" CommandName="Edit" Text="修改" /></ItemTemplate><EditItemTemplate><asp:LinkButton ID="cmdUpdate" runat="server" CommandName="Update" Text="保存" /> <asp:LinkButton ID="cmdCancel" runat="server" CommandName="Cancel" Text="取消" /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate><FooterTemplate><asp:LinkButton ID="cmdAddRow" runat="server" CommandName="Update" Text="添加" /></FooterTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入" />
导入文件 <input type="file" id="upFile" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
省市 <asp:DropDownList ID="CityDropDown" runat="server" AutoPostBack="true" />
区县 <asp:DropDownList ID="DistrictDropDown" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
</form>
</body>
</html>
