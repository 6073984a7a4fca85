<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions3.SubjectListPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortkskmdm" runat="server" CommandName="Sort" CommandArgument="kskmdm" Text="考试科目代码" /></HeaderTemplate><ItemTemplate><%# Eval("kskmdm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortkskmmc" runat="server" CommandName="Sort" CommandArgument="kskmmc" Text="考试科目" /></HeaderTemplate><ItemTemplate><%# Eval("kskmmc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortzrs" runat="server" CommandName="Sort" CommandArgument="zrs" Text="总人数" /></HeaderTemplate><ItemTemplate><%# Eval("zrs") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortbdbmdrs" runat="server" CommandName="Sort" CommandArgument="bdbmdrs" Text="本报名点人数" /></HeaderTemplate><ItemTemplate><%# Eval("bdbmdrs") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortwbmdrs" runat="server" CommandName="Sort" CommandArgument="wbmdrs" Text="外报名点人数" /></HeaderTemplate><ItemTemplate><%# Eval("wbmdrs") %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
科目 <asp:DropDownList ID="SubjectDropDown" runat="server" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
</form>
</body>
</html>
