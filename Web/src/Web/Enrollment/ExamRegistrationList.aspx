<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.ExamRegistrationList" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateColumn SortExpression="ksbh"><HeaderTemplate><asp:LinkButton ID="SortByksbh" runat="server" CommandName="Sort" CommandArgument="ksbh" Text="考生编号" /></HeaderTemplate><ItemTemplate><%# Eval("ksbh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="bmh"><HeaderTemplate><asp:LinkButton ID="SortBybmh" runat="server" CommandName="Sort" CommandArgument="bmh" Text="报名号" /></HeaderTemplate><ItemTemplate><%# Eval("bmh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="xm"><HeaderTemplate><asp:LinkButton ID="SortByxm" runat="server" CommandName="Sort" CommandArgument="xm" Text="姓名" /></HeaderTemplate><ItemTemplate><%# Eval("xm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="xb"><HeaderTemplate><asp:LinkButton ID="SortByxb" runat="server" CommandName="Sort" CommandArgument="xb" Text="性别" /></HeaderTemplate><ItemTemplate><%# Eval("xb") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="zjhm"><HeaderTemplate><asp:LinkButton ID="SortByzjhm" runat="server" CommandName="Sort" CommandArgument="zjhm" Text="证件号码" /></HeaderTemplate><ItemTemplate><%# Eval("zjhm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="ksfs"><HeaderTemplate><asp:LinkButton ID="SortByksfs" runat="server" CommandName="Sort" CommandArgument="ksfs" Text="考试方式" /></HeaderTemplate><ItemTemplate><%# Eval("ksfs") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="bkyxsmc"><HeaderTemplate><asp:LinkButton ID="SortBybkyxsmc" runat="server" CommandName="Sort" CommandArgument="bkyxsmc" Text="报考院系" /></HeaderTemplate><ItemTemplate><%# Eval("bkyxsmc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="bkzymc"><HeaderTemplate><asp:LinkButton ID="SortBybkzymc" runat="server" CommandName="Sort" CommandArgument="bkzymc" Text="报考专业" /></HeaderTemplate><ItemTemplate><%# Eval("bkzymc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="wgymc"><HeaderTemplate><asp:LinkButton ID="SortBywgymc" runat="server" CommandName="Sort" CommandArgument="wgymc" Text="外国语" /></HeaderTemplate><ItemTemplate><%# Eval("wgymc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="ywk1mc"><HeaderTemplate><asp:LinkButton ID="SortByywk1mc" runat="server" CommandName="Sort" CommandArgument="ywk1mc" Text="业务课一" /></HeaderTemplate><ItemTemplate><%# Eval("ywk1mc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="ywk2mc"><HeaderTemplate><asp:LinkButton ID="SortByywk2mc" runat="server" CommandName="Sort" CommandArgument="ywk2mc" Text="业务课二" /></HeaderTemplate><ItemTemplate><%# Eval("ywk2mc") %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
考试方式 <asp:DropDownList ID="drpksfs" runat="server" />
开始考生编号 <asp:TextBox ID="txtksdm" runat="server" />
结束考生编号 <asp:TextBox ID="txtjsdm" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
专业 <asp:DropDownList ID="drpzy" runat="server" />
院系 <asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
