<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.GraduateAdmissionPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" PageSize="15" DataKeyField="userid">
<Columns>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortksbh" runat="server" CommandName="Sort" CommandArgument="ksbh" Text="考生编号" /></HeaderTemplate><ItemTemplate><%# Eval("ksbh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortxm" runat="server" CommandName="Sort" CommandArgument="xm" Text="姓名" /></HeaderTemplate><ItemTemplate><%# Eval("xm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortxb" runat="server" CommandName="Sort" CommandArgument="xb" Text="性别" /></HeaderTemplate><ItemTemplate><%# Eval("xb") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortksly" runat="server" CommandName="Sort" CommandArgument="ksly" Text="考生来源" /></HeaderTemplate><ItemTemplate><%# Eval("ksly") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortbkyx" runat="server" CommandName="Sort" CommandArgument="bkyx" Text="报考院系" /></HeaderTemplate><ItemTemplate><%# Eval("bkyx") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortbkzy" runat="server" CommandName="Sort" CommandArgument="bkzy" Text="报考专业" /></HeaderTemplate><ItemTemplate><%# Eval("bkzy") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortbklb" runat="server" CommandName="Sort" CommandArgument="bklb" Text="报考类别" /></HeaderTemplate><ItemTemplate><%# Eval("bklb") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortds" runat="server" CommandName="Sort" CommandArgument="ds" Text="导师" /></HeaderTemplate><ItemTemplate><%# Eval("ds") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortksfs" runat="server" CommandName="Sort" CommandArgument="ksfs" Text="考试方式" /></HeaderTemplate><ItemTemplate><%# Eval("ksfs") %></ItemTemplate></asp:TemplateColumn>
<asp:HyperLinkColumn Text="修改" DataNavigateUrlField="ksbh" DataNavigateUrlFormatString="lqxx_edit.aspx?id={0}" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
笔试总分 <asp:TextBox ID="BsTotalScoreBox" runat="server" />
笔试系数 <asp:TextBox ID="BsSubScoreBox" runat="server" />
面试总分 <asp:TextBox ID="MsTotalScoreBox" runat="server" />
面试系数 <asp:TextBox ID="MsSubScoreBox" runat="server" />
折算分数 <asp:TextBox ID="TotalScoreBox" runat="server" />
修改口语总分 <asp:TextBox ID="KyFullScoreBox" runat="server" />
修改口语系数 <asp:TextBox ID="KyStudentCountBox" runat="server" />
口语总分 <asp:TextBox ID="KyScoreBox" runat="server" />
口语系数 <asp:TextBox ID="KyCountBox" runat="server" />
修改听力系数 <asp:TextBox ID="TlStudentCountBox" runat="server" />
修改备注 <asp:TextBox ID="BzTotalBox" runat="server" />
听力系数 <asp:TextBox ID="TlCountBox" runat="server" />
备注 <asp:TextBox ID="BzBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
听力总分 <asp:TextBox ID="TlScoreBox" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
姓名或申请编号 <asp:TextBox ID="NameOrIdBox" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:RadioButton ID="FirstRadio" runat="server" />
<asp:RadioButton ID="SecondRadio" runat="server" />
推免生 <asp:CheckBox ID="IsInterviewCheckBox" runat="server" />
考试方式 <asp:DropDownList ID="ExamTypeDropDown" runat="server" />
<asp:RadioButton ID="Radiobutton1" runat="server" />
<asp:RadioButton ID="Radiobutton2" runat="server" />
<asp:RadioButton ID="Radiobutton3" runat="server" />
出生日期 <igtxt:WebDateTimeEdit ID="BirthDateEdit" runat="server" />
入学季节 <asp:DropDownList ID="BatchDropDown" runat="server"><asp:ListItem Value="1">春季入学</asp:ListItem><asp:ListItem Value="2">秋季入学</asp:ListItem></asp:DropDownList>
</form>
</body>
</html>
