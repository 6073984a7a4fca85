<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.ExamScoreNoticePage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortksbh" runat="server" CommandName="Sort" CommandArgument="ksbh" Text="考生编号" /></HeaderTemplate><ItemTemplate><%# Eval("ksbh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortbmh" runat="server" CommandName="Sort" CommandArgument="bmh" Text="报名号" /></HeaderTemplate><ItemTemplate><%# Eval("bmh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortxm" runat="server" CommandName="Sort" CommandArgument="xm" Text="姓名" /></HeaderTemplate><ItemTemplate><%# Eval("xm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortksfs" runat="server" CommandName="Sort" CommandArgument="ksfs" Text="考试方式" /></HeaderTemplate><ItemTemplate><%# Eval("ksfs") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sorttxdz" runat="server" CommandName="Sort" CommandArgument="txdz" Text="通讯地址" /></HeaderTemplate><ItemTemplate><%# Eval("txdz") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortlxdh" runat="server" CommandName="Sort" CommandArgument="lxdh" Text="联系电话" /></HeaderTemplate><ItemTemplate><%# Eval("lxdh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortzzllmc" runat="server" CommandName="Sort" CommandArgument="zzllmc" Text="政治理论科目" /></HeaderTemplate><ItemTemplate><%# Eval("zzllmc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortwgymc" runat="server" CommandName="Sort" CommandArgument="wgymc" Text="外国语科目" /></HeaderTemplate><ItemTemplate><%# Eval("wgymc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortywk1mc" runat="server" CommandName="Sort" CommandArgument="ywk1mc" Text="业务课一科目" /></HeaderTemplate><ItemTemplate><%# Eval("ywk1mc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortywk2mc" runat="server" CommandName="Sort" CommandArgument="ywk2mc" Text="业务课二科目" /></HeaderTemplate><ItemTemplate><%# Eval("ywk2mc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortzzllm" runat="server" CommandName="Sort" CommandArgument="zzllm" Text="政治理论代码" /></HeaderTemplate><ItemTemplate><%# Eval("zzllm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortwgym" runat="server" CommandName="Sort" CommandArgument="wgym" Text="外国语代码" /></HeaderTemplate><ItemTemplate><%# Eval("wgym") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortywk1m" runat="server" CommandName="Sort" CommandArgument="ywk1m" Text="业务课一代码" /></HeaderTemplate><ItemTemplate><%# Eval("ywk1m") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortywk2m" runat="server" CommandName="Sort" CommandArgument="ywk2m" Text="业务课二代码" /></HeaderTemplate><ItemTemplate><%# Eval("ywk2m") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortyxmc" runat="server" CommandName="Sort" CommandArgument="yxmc" Text="院系" /></HeaderTemplate><ItemTemplate><%# Eval("yxmc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortzymc" runat="server" CommandName="Sort" CommandArgument="zymc" Text="专业" /></HeaderTemplate><ItemTemplate><%# Eval("zymc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortzzll" runat="server" CommandName="Sort" CommandArgument="zzll" Text="政治理论" /></HeaderTemplate><ItemTemplate><%# Eval("zzll") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortwgy" runat="server" CommandName="Sort" CommandArgument="wgy" Text="外国语" /></HeaderTemplate><ItemTemplate><%# Eval("wgy") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortywk1" runat="server" CommandName="Sort" CommandArgument="ywk1" Text="业务课一" /></HeaderTemplate><ItemTemplate><%# Eval("ywk1") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortywk2" runat="server" CommandName="Sort" CommandArgument="ywk2" Text="业务课二" /></HeaderTemplate><ItemTemplate><%# Eval("ywk2") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortzf" runat="server" CommandName="Sort" CommandArgument="zf" Text="总分" /></HeaderTemplate><ItemTemplate><%# Eval("zf") %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
考试方式 <asp:DropDownList ID="ExamModeList" runat="server" />
考生编号 <asp:TextBox ID="CandidateNoBox" runat="server" AutoPostBack="true" />
考生代码 <asp:TextBox ID="CandidateCodeBox" runat="server" />
教师代码 <asp:TextBox ID="TeacherCodeBox" runat="server" />
打印通讯地址 <asp:CheckBox ID="PrintAddressCheck" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
专业 <asp:DropDownList ID="MajorList" runat="server" />
院系 <asp:DropDownList ID="DepartmentList" runat="server" AutoPostBack="true" />
年度 <asp:DropDownList ID="YearList" runat="server" AutoPostBack="true" />
打印计算公式 <asp:CheckBox ID="PrintFormulaCheck" runat="server" />
只显示确定复试的考生 <asp:CheckBox ID="StudentOnlyCheck" runat="server" />
</form>
</body>
</html>
