<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.GraduateListPage" %>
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
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortksbh" runat="server" CommandName="Sort" CommandArgument="ksbh" Text="考生编号" /></HeaderTemplate><ItemTemplate><%# Eval("ksbh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortxm" runat="server" CommandName="Sort" CommandArgument="xm" Text="姓名" /></HeaderTemplate><ItemTemplate><%# Eval("xm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortxb" runat="server" CommandName="Sort" CommandArgument="xb" Text="性别" /></HeaderTemplate><ItemTemplate><%# Eval("xb") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortksfs" runat="server" CommandName="Sort" CommandArgument="ksfs" Text="考试方式" /></HeaderTemplate><ItemTemplate><%# Eval("ksfs") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortksly" runat="server" CommandName="Sort" CommandArgument="ksly" Text="考生来源" /></HeaderTemplate><ItemTemplate><%# Eval("ksly") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortyxmc" runat="server" CommandName="Sort" CommandArgument="yxmc" Text="院系" /></HeaderTemplate><ItemTemplate><%# Eval("yxmc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortlqzy" runat="server" CommandName="Sort" CommandArgument="lqzy" Text="录取专业" /></HeaderTemplate><ItemTemplate><%# Eval("lqzy") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortlqlb" runat="server" CommandName="Sort" CommandArgument="lqlb" Text="录取类别" /></HeaderTemplate><ItemTemplate><%# Eval("lqlb") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortlxdh" runat="server" CommandName="Sort" CommandArgument="lxdh" Text="联系电话" /></HeaderTemplate><ItemTemplate><%# Eval("lxdh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortdxwpdw" runat="server" CommandName="Sort" CommandArgument="dxwpdw" Text="定向委培单位" /></HeaderTemplate><ItemTemplate><%# Eval("dxwpdw") %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
考生编号 <asp:TextBox ID="ExamNumberBox" runat="server" />
开始编号 <asp:TextBox ID="ExamNumberFromBox" runat="server" />
结束编号 <asp:TextBox ID="ExamNumberToBox" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
专业 <asp:DropDownList ID="MajorList" runat="server" />
院系 <asp:DropDownList ID="CollegeList" runat="server" AutoPostBack="true" />
年度 <asp:DropDownList ID="YearList" runat="server" AutoPostBack="true" />
录取类别 <asp:DropDownList ID="AdmissionTypeList" runat="server" />
调档日期 <igtxt:WebDateTimeEdit ID="ReceiptDateEdit" runat="server" />
</form>
</body>
</html>
