<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.AdmissionListPage2" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
院系 <asp:DropDownList ID="CollegeList" runat="server" AutoPostBack="true" />
考试方式 <asp:DropDownList ID="ExamTypeList" runat="server" AutoPostBack="true" />
查询方式 <asp:DropDownList ID="QueryModeList" runat="server"><asp:ListItem Value="wlq">未录取</asp:ListItem><asp:ListItem Value="nlq">拟录取</asp:ListItem></asp:DropDownList>
<asp:ImageButton ID="Ibselect" runat="server" AlternateText="查询" />
<asp:Label ID="RecordCountLabel" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" PageSize="15">
<PagerStyle Visible="false" />
<Columns>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortksbh" runat="server" CommandName="Sort" CommandArgument="ksbh" Text="考生编号" /></HeaderTemplate><ItemTemplate><asp:Label ID="lblksbh" runat="server" Text='<%# Eval("ksbh") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortxm" runat="server" CommandName="Sort" CommandArgument="xm" Text="姓名" /></HeaderTemplate><ItemTemplate><asp:Label ID="lblxm" runat="server" Text='<%# Eval("xm") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortbkzymc" runat="server" CommandName="Sort" CommandArgument="bkzymc" Text="报考专业" /></HeaderTemplate><ItemTemplate><asp:Label ID="lblbkzy" runat="server" Text='<%# Eval("bkzymc") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortbkzydm" runat="server" CommandName="Sort" CommandArgument="bkzydm" Text="专业代码" /></HeaderTemplate><ItemTemplate><asp:Label ID="lblbkzydm" runat="server" Text='<%# Eval("bkzydm") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortbklb" runat="server" CommandName="Sort" CommandArgument="bklb" Text="报考类别" /></HeaderTemplate><ItemTemplate><asp:Label ID="lblbklb" runat="server" Text='<%# Eval("bklb") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortzhcj" runat="server" CommandName="Sort" CommandArgument="zhcj" Text="综合成绩" /></HeaderTemplate><ItemTemplate><asp:Label ID="lblzhcj" runat="server" Text='<%# Eval("zhcj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortpm" runat="server" CommandName="Sort" CommandArgument="pm" Text="名次" /></HeaderTemplate><ItemTemplate><asp:Label ID="lblpm" runat="server" Text='<%# Eval("pm") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortssmzbj" runat="server" CommandName="Sort" CommandArgument="ssmzbj" Text="备注" /></HeaderTemplate><ItemTemplate><asp:Label ID="txtbz" runat="server" Text='<%# Eval("ssmzbj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortlqbj" runat="server" CommandName="Sort" CommandArgument="lqbj" Text="状态" /></HeaderTemplate><ItemTemplate><asp:Label ID="lbllqbj" runat="server" Text='<%# Eval("lqbj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="录取状态"><ItemTemplate><%# Eval("lqzt") %></ItemTemplate><EditItemTemplate><asp:DropDownList ID="drplqzt" runat="server" /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="录取类别"><ItemTemplate><%# Eval("lqlbmc") %></ItemTemplate><EditItemTemplate><asp:DropDownList ID="drplqlb1" runat="server" /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="录取专业"><ItemTemplate><%# Eval("zymc") %></ItemTemplate><EditItemTemplate><asp:DropDownList ID="drplqzy1" runat="server" /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="导师"><ItemTemplate><%# Eval("dsxm") %></ItemTemplate><EditItemTemplate><asp:DropDownList ID="drpdsbh1" runat="server" /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="奖学金"><ItemTemplate><%# Eval("jxjlbmc") %></ItemTemplate><EditItemTemplate><asp:DropDownList ID="drpjxj1" runat="server" /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="定向委培单位"><ItemTemplate><%# Eval("dxwpdw") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="txtdxwpdw" runat="server" Text='<%# Eval("dxwpdw") %>' /><asp:DropDownList ID="drpdxwpdwssm" runat="server" /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton3" runat="server" CommandName="Edit" Text="拟录取" /></ItemTemplate><EditItemTemplate><asp:LinkButton ID="LinkButton4" runat="server" CommandName="Update" Text="确定" /> <asp:LinkButton ID="LinkButton5" runat="server" CommandName="Cancel" Text="取消" /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton6" runat="server" CommandName="Delete" Text="取消录取" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
组别 <asp:DropDownList ID="GroupList" runat="server" AutoPostBack="true" />
<asp:Label ID="GroupSummaryLabel" runat="server" />
<asp:LinkButton ID="SubmitButton" runat="server" Text="提交" />
<webdiyer:AspNetPager ID="pager" runat="server" />
备用列表1 <asp:DropDownList ID="Dropdownlist1" runat="server" />
备用列表2 <asp:DropDownList ID="Dropdownlist2" runat="server" />
备用列表3 <asp:DropDownList ID="Dropdownlist3" runat="server" />
<asp:Label ID="Label1" runat="server" />
备用列表4 <asp:DropDownList ID="Dropdownlist4" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="刷新" />
<asp:Label ID="Label2" runat="server" />
<asp:Label ID="GroupLabel" runat="server" />
<asp:Label ID="Label3" runat="server" />
备用文本 <asp:TextBox ID="TextBox1" runat="server" />
只显示有排名的 <asp:CheckBox ID="RankedOnlyCheckBox" runat="server" AutoPostBack="true" />
<asp:Label ID="AddCandidateLabel" runat="server" />
追加考生编号 <asp:TextBox ID="AddCandidateNumberBox" runat="server" AutoPostBack="true" />
备用选项 <asp:CheckBox ID="CheckBox1" runat="server" />
只显示已提交的 <asp:CheckBox ID="SubmittedOnlyCheckBox" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="Imagebutton2" runat="server" AlternateText="追加" />
<asp:Label ID="Label4" runat="server" />
</form>
</body>
</html>
