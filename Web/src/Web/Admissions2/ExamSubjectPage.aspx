<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.ExamSubjectPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:Label ID="lblNum" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" ShowFooter="true" AllowPaging="true" PageSize="15">
<Columns>
<asp:TemplateColumn HeaderText="复试科目代码"><ItemTemplate><asp:Label ID="lbldm" runat="server" Text='<%# Eval("fskmdm") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtdm1" runat="server" Text='<%# Eval("fskmdm") %>' /><asp:TextBox ID="txtdm11" runat="server" Visible="false" Text='<%# Eval("fskmdm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtdm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="复试科目名称"><ItemTemplate><%# Eval("fskmmc") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtmc1" runat="server" Text='<%# Eval("fskmmc") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtmc" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="满分值"><ItemTemplate><%# Eval("mfz") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtmfz1" runat="server" Text='<%# Eval("mfz") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtmfz" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="科目类别"><ItemTemplate><asp:Label ID="lblkmlb1" runat="server" Visible="false" Text='<%# Eval("kmlb") %>' /><%# Eval("kmlb1") %></ItemTemplate><EditItemTemplate><asp:Label ID="lblkmlb1" runat="server" Visible="false" Text='<%# Eval("kmlb") %>' /><asp:DropDownList ID="drpkmlb1" runat="server"><asp:ListItem Value="1">复试科目</asp:ListItem><asp:ListItem Value="2">加试科目</asp:ListItem></asp:DropDownList></EditItemTemplate><FooterTemplate><asp:DropDownList ID="drpkmlb" runat="server"><asp:ListItem Value="1">复试科目</asp:ListItem><asp:ListItem Value="2">加试科目</asp:ListItem></asp:DropDownList></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="命题院系"><ItemTemplate><%# Eval("mtyxmc") %></ItemTemplate><EditItemTemplate><asp:Label ID="lblmtyx1" runat="server" Visible="false" Text='<%# Eval("mtyx") %>' /><asp:DropDownList ID="drpmtyx1" runat="server" /></EditItemTemplate><FooterTemplate><asp:DropDownList ID="drpmtyx" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="备注"><ItemTemplate><%# Eval("bz") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtbz1" runat="server" Text='<%# Eval("bz") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox ID="txtbz" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdEdit" runat="server" CommandName="Edit" Text="修改" /></ItemTemplate><EditItemTemplate><asp:LinkButton ID="cmdUpdate" runat="server" CommandName="Update" Text="保存" /> <asp:LinkButton ID="cmdCancel" runat="server" CommandName="Cancel" Text="取消" /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate><FooterTemplate><asp:LinkButton ID="cmdAddRow" runat="server" CommandName="Update" Text="添加" /></FooterTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
数据文件 <input type="file" id="upFile" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入" />
年度 <asp:DropDownList ID="drpnd" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="drpyx" runat="server" />
<input type="image" id="Image2" runat="server" alt="刷新" />
</form>
</body>
</html>
