<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.ScoreImportExportPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortksbh" runat="server" CommandName="Sort" CommandArgument="ksbh" Text="考生编号" /></HeaderTemplate><ItemTemplate><%# Eval("ksbh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortxm" runat="server" CommandName="Sort" CommandArgument="xm" Text="姓名" /></HeaderTemplate><ItemTemplate><%# Eval("xm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortbkyxsm" runat="server" CommandName="Sort" CommandArgument="bkyxsm" Text="报考院系代码" /></HeaderTemplate><ItemTemplate><%# Eval("bkyxsm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortbkyxsmc" runat="server" CommandName="Sort" CommandArgument="bkyxsmc" Text="报考院系" /></HeaderTemplate><ItemTemplate><%# Eval("bkyxsmc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortbkzydm" runat="server" CommandName="Sort" CommandArgument="bkzydm" Text="报考专业代码" /></HeaderTemplate><ItemTemplate><%# Eval("bkzydm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortbkzymc" runat="server" CommandName="Sort" CommandArgument="bkzymc" Text="报考专业" /></HeaderTemplate><ItemTemplate><%# Eval("bkzymc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortbkbdxm" runat="server" CommandName="Sort" CommandArgument="bkbdxm" Text="报考导师" /></HeaderTemplate><ItemTemplate><%# Eval("bkbdxm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortwgymc" runat="server" CommandName="Sort" CommandArgument="wgymc" Text="外国语科目" /></HeaderTemplate><ItemTemplate><%# Eval("wgymc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortwgycj" runat="server" CommandName="Sort" CommandArgument="wgycj" Text="外国语成绩" /></HeaderTemplate><ItemTemplate><%# Eval("wgycj") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortywk1mc" runat="server" CommandName="Sort" CommandArgument="ywk1mc" Text="业务课一科目" /></HeaderTemplate><ItemTemplate><%# Eval("ywk1mc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortywk1cj" runat="server" CommandName="Sort" CommandArgument="ywk1cj" Text="业务课一成绩" /></HeaderTemplate><ItemTemplate><%# Eval("ywk1cj") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortywk2mc" runat="server" CommandName="Sort" CommandArgument="ywk2mc" Text="业务课二科目" /></HeaderTemplate><ItemTemplate><%# Eval("ywk2mc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortywk2cj" runat="server" CommandName="Sort" CommandArgument="ywk2cj" Text="业务课二成绩" /></HeaderTemplate><ItemTemplate><%# Eval("ywk2cj") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortywk3mc" runat="server" CommandName="Sort" CommandArgument="ywk3mc" Text="业务课三科目" /></HeaderTemplate><ItemTemplate><%# Eval("ywk3mc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortywk3cj" runat="server" CommandName="Sort" CommandArgument="ywk3cj" Text="业务课三成绩" /></HeaderTemplate><ItemTemplate><%# Eval("ywk3cj") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortzf" runat="server" CommandName="Sort" CommandArgument="zf" Text="总分" /></HeaderTemplate><ItemTemplate><%# Eval("zf") %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton ID="Imagebutton2" runat="server" AlternateText="导出" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入" />
导入文件 <input type="file" id="upFile" runat="server" />
</form>
</body>
</html>
