<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.AdmissionRecordPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
数据文件 <input type="file" id="upFile" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortksbh" runat="server" CommandName="Sort" CommandArgument="ksbh" Text="考生编号" /></HeaderTemplate><ItemTemplate><%# Eval("ksbh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortxm" runat="server" CommandName="Sort" CommandArgument="xm" Text="姓名" /></HeaderTemplate><ItemTemplate><%# Eval("xm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortyxmc" runat="server" CommandName="Sort" CommandArgument="yxmc" Text="院系" /></HeaderTemplate><ItemTemplate><%# Eval("yxmc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortbkzy" runat="server" CommandName="Sort" CommandArgument="bkzy" Text="专业" /></HeaderTemplate><ItemTemplate><%# Eval("bkzy") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortksfs" runat="server" CommandName="Sort" CommandArgument="ksfs" Text="考试方式" /></HeaderTemplate><ItemTemplate><%# Eval("ksfs") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortbklb" runat="server" CommandName="Sort" CommandArgument="bklb" Text="录取类别" /></HeaderTemplate><ItemTemplate><%# Eval("bklb") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortxh" runat="server" CommandName="Sort" CommandArgument="xh" Text="学号" /></HeaderTemplate><ItemTemplate><%# Eval("xh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortyhkh" runat="server" CommandName="Sort" CommandArgument="yhkh" Text="银行卡号" /></HeaderTemplate><ItemTemplate><%# Eval("yhkh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortxf" runat="server" CommandName="Sort" CommandArgument="xf" Text="学分" /></HeaderTemplate><ItemTemplate><%# Eval("xf") %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
年度 <asp:DropDownList ID="drpnd" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入" />
院系 <asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="drpzy" runat="server" />
考试方式 <asp:DropDownList ID="drpksfs" runat="server" />
考生编号 <asp:TextBox ID="txtksbh" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
导入年度 <asp:DropDownList ID="drpnd1" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
