<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.ExamStatsImportPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<webdiyer:AspNetPager ID="pager" runat="server" />
导入文件 <input type="file" id="upFile" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateColumn SortExpression="bmh"><HeaderTemplate><asp:LinkButton ID="SortBybmh" runat="server" CommandName="Sort" CommandArgument="bmh" Text="报名号" /></HeaderTemplate><ItemTemplate><%# Eval("bmh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="ksbh"><HeaderTemplate><asp:LinkButton ID="SortByksbh" runat="server" CommandName="Sort" CommandArgument="ksbh" Text="考生编号" /></HeaderTemplate><ItemTemplate><%# Eval("ksbh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="xm"><HeaderTemplate><asp:LinkButton ID="SortByxm" runat="server" CommandName="Sort" CommandArgument="xm" Text="姓名" /></HeaderTemplate><ItemTemplate><%# Eval("xm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="mz"><HeaderTemplate><asp:LinkButton ID="SortBymz" runat="server" CommandName="Sort" CommandArgument="mz" Text="民族" /></HeaderTemplate><ItemTemplate><%# Eval("mz") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="xb"><HeaderTemplate><asp:LinkButton ID="SortByxb" runat="server" CommandName="Sort" CommandArgument="xb" Text="性别" /></HeaderTemplate><ItemTemplate><%# Eval("xb") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="tj_yxsmc"><HeaderTemplate><asp:LinkButton ID="SortBytj_yxsmc" runat="server" CommandName="Sort" CommandArgument="tj_yxsmc" Text="调剂院系" /></HeaderTemplate><ItemTemplate><%# Eval("tj_yxsmc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="tj_zymc"><HeaderTemplate><asp:LinkButton ID="SortBytj_zymc" runat="server" CommandName="Sort" CommandArgument="tj_zymc" Text="调剂专业" /></HeaderTemplate><ItemTemplate><%# Eval("tj_zymc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="ksfs"><HeaderTemplate><asp:LinkButton ID="SortByksfs" runat="server" CommandName="Sort" CommandArgument="ksfs" Text="考试方式" /></HeaderTemplate><ItemTemplate><%# Eval("ksfs") %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
年度 <asp:DropDownList ID="YearDropDown" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
考生编号或姓名 <asp:TextBox ID="ExamNumberTextBox" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:ImageButton ID="BatchUpdateButton" runat="server" AlternateText="批量更新" />
<asp:ImageButton ID="Imagebutton2" runat="server" AlternateText="查看" />
<asp:ImageButton ID="Imagebutton3" runat="server" AlternateText="追加" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
</form>
</body>
</html>
