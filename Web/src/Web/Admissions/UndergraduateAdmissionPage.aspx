<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.UndergraduateAdmissionPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="ksbh" HeaderText="考生编号" />
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortxh" runat="server" CommandName="Sort" CommandArgument="xh" Text="学号" /></HeaderTemplate><ItemTemplate><%# Eval("xh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortxm" runat="server" CommandName="Sort" CommandArgument="xm" Text="姓名" /></HeaderTemplate><ItemTemplate><%# Eval("xm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortxb" runat="server" CommandName="Sort" CommandArgument="xb" Text="性别" /></HeaderTemplate><ItemTemplate><%# Eval("xb") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortksfs" runat="server" CommandName="Sort" CommandArgument="ksfs" Text="考试方式" /></HeaderTemplate><ItemTemplate><%# Eval("ksfs") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortyxmc" runat="server" CommandName="Sort" CommandArgument="yxmc" Text="院系" /></HeaderTemplate><ItemTemplate><%# Eval("yxmc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortzymc" runat="server" CommandName="Sort" CommandArgument="zymc" Text="专业" /></HeaderTemplate><ItemTemplate><%# Eval("zymc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortlqlb" runat="server" CommandName="Sort" CommandArgument="lqlb" Text="录取类别" /></HeaderTemplate><ItemTemplate><%# Eval("lqlb") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sorttxdz" runat="server" CommandName="Sort" CommandArgument="txdz" Text="通讯地址" /></HeaderTemplate><ItemTemplate><%# Eval("txdz") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandName="Edit" Text="复核" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
考生编号 <asp:TextBox ID="ExamNoBox" runat="server" />
开始编号 <asp:TextBox ID="StartCodeBox" runat="server" />
结束编号 <asp:TextBox ID="EndCodeBox" runat="server" />
通讯地址 <asp:CheckBox ID="MailAddressCheck" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
录取类别 <asp:DropDownList ID="AdmissionTypeDropDown" runat="server" />
开始日期 <igtxt:WebDateTimeEdit ID="ExamStartDate" runat="server" />
结束日期 <igtxt:WebDateTimeEdit ID="ExamEndDate" runat="server" />
已复核 <asp:RadioButton ID="ConfirmedRadio" runat="server" GroupName="fhzt" AutoPostBack="true" />
未复核 <asp:RadioButton ID="UnconfirmedRadio" runat="server" GroupName="fhzt" AutoPostBack="true" />
</form>
</body>
</html>
