<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions3.RegistrationListPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortbmddm" runat="server" CommandName="Sort" CommandArgument="bmddm" Text="报名点代码" /></HeaderTemplate><ItemTemplate><%# Eval("bmddm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortbmdmc" runat="server" CommandName="Sort" CommandArgument="bmdmc" Text="报名点" /></HeaderTemplate><ItemTemplate><%# Eval("bmdmc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortkskmdm" runat="server" CommandName="Sort" CommandArgument="kskmdm" Text="考试科目代码" /></HeaderTemplate><ItemTemplate><%# Eval("kskmdm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortkskmmc" runat="server" CommandName="Sort" CommandArgument="kskmmc" Text="考试科目" /></HeaderTemplate><ItemTemplate><%# Eval("kskmmc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortksrs" runat="server" CommandName="Sort" CommandArgument="ksrs" Text="考生人数" /></HeaderTemplate><ItemTemplate><%# Eval("ksrs") %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
科目 <asp:DropDownList ID="SubjectDropDown" runat="server" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
报名点代码 <asp:TextBox ID="RegistrationCodeBox" runat="server" />
</form>
</body>
</html>
