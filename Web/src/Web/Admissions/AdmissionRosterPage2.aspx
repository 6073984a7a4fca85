<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.AdmissionRosterPage2" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortxh" runat="server" CommandName="Sort" CommandArgument="xh" Text="学号" /></HeaderTemplate><ItemTemplate><%# Eval("xh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortksbh" runat="server" CommandName="Sort" CommandArgument="ksbh" Text="考生编号" /></HeaderTemplate><ItemTemplate><%# Eval("ksbh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortxm" runat="server" CommandName="Sort" CommandArgument="xm" Text="姓名" /></HeaderTemplate><ItemTemplate><%# Eval("xm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortxb" runat="server" CommandName="Sort" CommandArgument="xb" Text="性别" /></HeaderTemplate><ItemTemplate><%# Eval("xb") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortksfs" runat="server" CommandName="Sort" CommandArgument="ksfs" Text="考试方式" /></HeaderTemplate><ItemTemplate><%# Eval("ksfs") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortyxmc" runat="server" CommandName="Sort" CommandArgument="yxmc" Text="院系" /></HeaderTemplate><ItemTemplate><%# Eval("yxmc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortzymc" runat="server" CommandName="Sort" CommandArgument="zymc" Text="专业" /></HeaderTemplate><ItemTemplate><%# Eval("zymc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortlqlb" runat="server" CommandName="Sort" CommandArgument="lqlb" Text="录取类别" /></HeaderTemplate><ItemTemplate><%# Eval("lqlb") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortjxj" runat="server" CommandName="Sort" CommandArgument="jxj" Text="奖学金" /></HeaderTemplate><ItemTemplate><%# Eval("jxj") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sorttxdz" runat="server" CommandName="Sort" CommandArgument="txdz" Text="通讯地址" /></HeaderTemplate><ItemTemplate><%# Eval("txdz") %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
考生编号 <asp:TextBox ID="txtksbh" runat="server" />
开始编号 <asp:TextBox ID="txtksdm" runat="server" />
结束编号 <asp:TextBox ID="txtjsdm" runat="server" />
通讯地址 <asp:CheckBox ID="Chktxdz" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
专业 <asp:DropDownList ID="drpzy" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
年度 <asp:DropDownList ID="drpnd" runat="server" AutoPostBack="true" />
录取类别 <asp:DropDownList ID="drplqlb" runat="server" />
开始日期 <igtxt:WebDateTimeEdit ID="txtksrq" runat="server" />
结束日期 <igtxt:WebDateTimeEdit ID="txtjsrq" runat="server" />
</form>
</body>
</html>
