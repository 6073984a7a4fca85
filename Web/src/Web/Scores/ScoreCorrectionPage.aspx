<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.ScoreCorrectionPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowSorting="true" DataKeyField="id">
<Columns>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortdydm" runat="server" CommandName="Sort" CommandArgument="dydm" Text="单元代码" /></HeaderTemplate><ItemTemplate><asp:Label ID="lbldydm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"dydm") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortkskmdm" runat="server" CommandName="Sort" CommandArgument="kskmdm" Text="科目代码" /></HeaderTemplate><ItemTemplate><asp:Label ID="lblkskmdm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"kskmdm") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortkskmmc" runat="server" CommandName="Sort" CommandArgument="kskmmc" Text="科目名称" /></HeaderTemplate><ItemTemplate><%# Eval("kskmmc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortcj" runat="server" CommandName="Sort" CommandArgument="cj" Text="成绩" /></HeaderTemplate><ItemTemplate><asp:Label ID="lblcj11" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"cj") %>' /></ItemTemplate><EditItemTemplate><asp:Label ID="lblcj11" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"cj") %>' />成绩 <asp:TextBox ID="txtcj1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"cj") %>' /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edit" Text="修改" /></ItemTemplate><EditItemTemplate><asp:LinkButton ID="lnkUpdate" runat="server" CommandName="Update" Text="更新" /> <asp:LinkButton ID="lnkCancel" runat="server" CommandName="Cancel" Text="取消" /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager ID="pager" runat="server" />
考生编号或姓名 <asp:TextBox ID="ExamNumberBox" runat="server" />
<asp:Label ID="StudentNameLabel" runat="server" />
<asp:Label ID="TotalScoreLabel" runat="server" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
</form>
</body>
</html>
