<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Bswb.ApplicantRegistrationPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" PageSize="15">
<PagerStyle Visible="false" />
<Columns>
<asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="sqbh1" HeaderText="申请号" SortExpression="sqbh1" />
<asp:TemplateColumn SortExpression="sqbh1"><HeaderTemplate><asp:LinkButton ID="SortBysqbh" runat="server" CommandName="Sort" CommandArgument="sqbh1" Text="详细" /></HeaderTemplate><ItemTemplate><%# Eval("sqbh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="xm"><HeaderTemplate><asp:LinkButton ID="SortByxm" runat="server" CommandName="Sort" CommandArgument="xm" Text="姓名" /></HeaderTemplate><ItemTemplate><%# Eval("xm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="xb"><HeaderTemplate><asp:LinkButton ID="SortByxb" runat="server" CommandName="Sort" CommandArgument="xb" Text="性别" /></HeaderTemplate><ItemTemplate><%# Eval("xb") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="bkyx"><HeaderTemplate><asp:LinkButton ID="SortBybkyx" runat="server" CommandName="Sort" CommandArgument="bkyx" Text="报考院系" /></HeaderTemplate><ItemTemplate><%# Eval("bkyx") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="bkzy"><HeaderTemplate><asp:LinkButton ID="SortBybkzy" runat="server" CommandName="Sort" CommandArgument="bkzy" Text="报考专业" /></HeaderTemplate><ItemTemplate><%# Eval("bkzy") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="ds"><HeaderTemplate><asp:LinkButton ID="SortByds" runat="server" CommandName="Sort" CommandArgument="ds" Text="导师" /></HeaderTemplate><ItemTemplate><%# Eval("ds") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="ksfs"><HeaderTemplate><asp:LinkButton ID="SortByksfs" runat="server" CommandName="Sort" CommandArgument="ksfs" Text="考试方式" /></HeaderTemplate><ItemTemplate><%# Eval("ksfs") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="sqrq"><HeaderTemplate><asp:LinkButton ID="SortBysqrq" runat="server" CommandName="Sort" CommandArgument="sqrq" Text="申请日期" /></HeaderTemplate><ItemTemplate><%# Eval("sqrq") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="zt"><HeaderTemplate><asp:LinkButton ID="SortByzt" runat="server" CommandName="Sort" CommandArgument="zt" Text="报名费" /></HeaderTemplate><ItemTemplate><%# Eval("zt") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:Label ID="lblsqbh1" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem,"sqbh1") %>' /><asp:LinkButton ID="Linkbutton1" runat="server" CommandName="Delete" Text="撤消" /> <asp:LinkButton ID="cmdEdit" runat="server" CommandName="Edit" Text="修改" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="院系审核"><EditItemTemplate><asp:DropDownList ID="drpshzt" runat="server" AutoPostBack="true" OnSelectedIndexChanged="drpshzt_SelectedIndexChanged"><asp:ListItem Value="">--请选择--</asp:ListItem><asp:ListItem Value="1">拟面试</asp:ListItem><asp:ListItem Value="0">不合格</asp:ListItem></asp:DropDownList></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="面试专业"><EditItemTemplate><asp:DropDownList ID="drpnmszy" runat="server" /></EditItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<input type="image" id="Image3" runat="server" alt="查询" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
笔试总分 <asp:TextBox ID="UndergradScore" runat="server" />
笔试系数 <asp:TextBox ID="UndergradCount" runat="server" />
面试总分 <asp:TextBox ID="InterviewScore" runat="server" />
面试系数 <asp:TextBox ID="InterviewCount" runat="server" />
折算分数 <asp:TextBox ID="AdmissionScore" runat="server" />
修改口语总分 <asp:TextBox ID="ExamScoreTotal" runat="server" />
修改口语系数 <asp:TextBox ID="ExamCountTotal" runat="server" />
口语总分 <asp:TextBox ID="ExamScore" runat="server" />
口语系数 <asp:TextBox ID="ExamCount" runat="server" />
修改听力系数 <asp:TextBox ID="TotalCandidateCount" runat="server" />
修改备注 <asp:TextBox ID="RemarkDetail" runat="server" />
听力系数 <asp:TextBox ID="TotalCount" runat="server" />
备注 <asp:TextBox ID="RemarkText" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
听力总分 <asp:TextBox ID="TotalScore" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:RadioButton ID="FilterRadioOne" runat="server" />
<asp:RadioButton ID="FilterRadioTwo" runat="server" />
推免生 <asp:CheckBox ID="InterviewCheckBox" runat="server" />
考试方式 <asp:DropDownList ID="ExamTypeDropDown" runat="server" />
申请编号或姓名 <asp:TextBox ID="CandidateNumberBox" runat="server" />
<asp:RadioButton ID="Radiobutton1" runat="server" />
<asp:RadioButton ID="Radiobutton2" runat="server" />
<asp:RadioButton ID="Radiobutton3" runat="server" />
报考博导 <asp:DropDownList ID="SupervisorDropDown" runat="server" AutoPostBack="true" />
<asp:Button ID="FeePaidButton" runat="server" Text="报名费收到" />
<asp:Button ID="Button1" runat="server" Text="撤消收费" />
<asp:Button ID="ShowDetailsButton" runat="server" Text="查看不符" />
<asp:Panel ID="DetailPanel" runat="server" />
<asp:LinkButton ID="Linkbutton1" runat="server" Text="导出不符" />
<asp:Label ID="PendingCountLabel" runat="server" />
<asp:Label ID="PaidCountLabel" runat="server" />
<asp:DataGrid ID="dgDataXd" runat="server" />
报名费未收到 <asp:RadioButton ID="FeeUnpaidRadio" runat="server" GroupName="bmf" AutoPostBack="true" />
报名费已收到 <asp:RadioButton ID="FeePaidRadio" runat="server" GroupName="bmf" AutoPostBack="true" />
出生日期 <igtxt:WebDateTimeEdit ID="BirthDateEdit" runat="server" />
</form>
</body>
</html>
