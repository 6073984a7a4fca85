<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Bswb.ApplicationReviewPage" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="sqbh1" HeaderText="编号" SortExpression="sqbh1" />
<asp:TemplateColumn SortExpression="sqbh1"><HeaderTemplate><asp:LinkButton ID="SortBysqbh" runat="server" CommandName="Sort" CommandArgument="sqbh1" Text="申请编号" /></HeaderTemplate><ItemTemplate><%# Eval("sqbh") %></ItemTemplate></asp:TemplateColumn><asp:TemplateColumn SortExpression="xm"><HeaderTemplate><asp:LinkButton ID="SortByxm" runat="server" CommandName="Sort" CommandArgument="xm" Text="姓名" /></HeaderTemplate><ItemTemplate><%# Eval("xm") %></ItemTemplate></asp:TemplateColumn><asp:TemplateColumn SortExpression="xb"><HeaderTemplate><asp:LinkButton ID="SortByxb" runat="server" CommandName="Sort" CommandArgument="xb" Text="性别" /></HeaderTemplate><ItemTemplate><%# Eval("xb") %></ItemTemplate></asp:TemplateColumn><asp:TemplateColumn SortExpression="ksly"><HeaderTemplate><asp:LinkButton ID="SortByksly" runat="server" CommandName="Sort" CommandArgument="ksly" Text="考生来源" /></HeaderTemplate><ItemTemplate><%# Eval("ksly") %></ItemTemplate></asp:TemplateColumn><asp:TemplateColumn SortExpression="bkyx"><HeaderTemplate><asp:LinkButton ID="SortBybkyx" runat="server" CommandName="Sort" CommandArgument="bkyx" Text="报考院系" /></HeaderTemplate><ItemTemplate><%# Eval("bkyx") %></ItemTemplate></asp:TemplateColumn><asp:TemplateColumn SortExpression="bkzy"><HeaderTemplate><asp:LinkButton ID="SortBybkzy" runat="server" CommandName="Sort" CommandArgument="bkzy" Text="报考专业" /></HeaderTemplate><ItemTemplate><%# Eval("bkzy") %></ItemTemplate></asp:TemplateColumn><asp:TemplateColumn SortExpression="bklb"><HeaderTemplate><asp:LinkButton ID="SortBybklb" runat="server" CommandName="Sort" CommandArgument="bklb" Text="报考类别" /></HeaderTemplate><ItemTemplate><%# Eval("bklb") %></ItemTemplate></asp:TemplateColumn><asp:TemplateColumn SortExpression="ds"><HeaderTemplate><asp:LinkButton ID="SortByds" runat="server" CommandName="Sort" CommandArgument="ds" Text="导师" /></HeaderTemplate><ItemTemplate><%# Eval("ds") %></ItemTemplate></asp:TemplateColumn><asp:TemplateColumn SortExpression="ksfs"><HeaderTemplate><asp:LinkButton ID="SortByksfs" runat="server" CommandName="Sort" CommandArgument="ksfs" Text="考试方式" /></HeaderTemplate><ItemTemplate><%# Eval("ksfs") %></ItemTemplate></asp:TemplateColumn><asp:TemplateColumn SortExpression="sqshzt"><HeaderTemplate><asp:LinkButton ID="SortBysqshzt" runat="server" CommandName="Sort" CommandArgument="sqshzt" Text="状态" /></HeaderTemplate><ItemTemplate><%# Eval("sqshzt") %></ItemTemplate></asp:TemplateColumn><asp:TemplateColumn SortExpression="bmfbj"><HeaderTemplate><asp:LinkButton ID="SortBybmfbj" runat="server" CommandName="Sort" CommandArgument="bmfbj" Text="报名费" /></HeaderTemplate><ItemTemplate><%# Eval("bmfbj") %></ItemTemplate></asp:TemplateColumn><asp:TemplateColumn SortExpression="sqrq"><HeaderTemplate><asp:LinkButton ID="SortBysqrq" runat="server" CommandName="Sort" CommandArgument="sqrq" Text="申请日期" /></HeaderTemplate><ItemTemplate><%# Eval("sqrq") %></ItemTemplate></asp:TemplateColumn><asp:TemplateColumn SortExpression="xxywps"><HeaderTemplate><asp:LinkButton ID="SortByxxywps" runat="server" CommandName="Sort" CommandArgument="xxywps" Text="信息有误批示" /></HeaderTemplate><ItemTemplate><%# Eval("xxywps") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:Label ID="lblsqbh1" runat="server" Visible="false" Text='<%# Eval("sqbh1") %>' /><asp:LinkButton ID="LinkButton1" runat="server" CommandName="Delete" Text="删除" /> <asp:LinkButton ID="cmdEdit" runat="server" CommandName="Edit" Text="修改" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="院系审核"><EditItemTemplate><asp:DropDownList ID="drpshzt" runat="server" AutoPostBack="true" OnSelectedIndexChanged="drpshzt_SelectedIndexChanged"><asp:ListItem Value="">--请选择--</asp:ListItem><asp:ListItem Value="1">拟面试</asp:ListItem><asp:ListItem Value="0">不合格</asp:ListItem></asp:DropDownList></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="面试专业"><EditItemTemplate><asp:DropDownList ID="drpnmszy" runat="server" /></EditItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<input type="image" id="Image3" runat="server" alt="查询" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
笔试总分 <asp:TextBox ID="SubmittedTotalBox" runat="server" />
笔试系数 <asp:TextBox ID="SubmittedCountBox" runat="server" />
面试总分 <asp:TextBox ID="ReviewTotalBox" runat="server" />
面试系数 <asp:TextBox ID="ReviewCountBox" runat="server" />
折算分数 <asp:TextBox ID="AdmissionScoreBox" runat="server" />
修改口语总分 <asp:TextBox ID="ResearchTotalBox" runat="server" />
修改口语系数 <asp:TextBox ID="ResearchCountBox" runat="server" />
口语总分 <asp:TextBox ID="ResearchScoreBox" runat="server" />
口语系数 <asp:TextBox ID="ResearchCreditBox" runat="server" />
修改听力系数 <asp:TextBox ID="TotalCountBox" runat="server" />
修改备注 <asp:TextBox ID="StandardTotalBox" runat="server" />
听力系数 <asp:TextBox ID="TotalCreditBox" runat="server" />
备注 <asp:TextBox ID="RemarkBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
听力总分 <asp:TextBox ID="TotalScoreBox" runat="server" />
出生日期 <igtxt:WebDateTimeEdit ID="BirthDateEdit" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:RadioButton ID="FirstOptionRadio" runat="server" />
<asp:RadioButton ID="SecondOptionRadio" runat="server" />
推免生 <asp:CheckBox ID="IsInterviewCheckBox" runat="server" />
考试方式 <asp:DropDownList ID="ExamTypeDropDown" runat="server" />
申请编号或姓名 <asp:TextBox ID="SearchTextBox" runat="server" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
已提交 <asp:RadioButton ID="SubmittedRadio" runat="server" AutoPostBack="true" />
未提交 <asp:RadioButton ID="NotSubmittedRadio" runat="server" AutoPostBack="true" />
<asp:RadioButton ID="Radiobutton1" runat="server" />
<asp:RadioButton ID="Radiobutton2" runat="server" />
<asp:RadioButton ID="Radiobutton3" runat="server" />
报考博导 <asp:DropDownList ID="SupervisorDropDown" runat="server" AutoPostBack="true" />
审核通过 <asp:RadioButton ID="rdoshtg" runat="server" AutoPostBack="true" />
材料收到 <asp:RadioButton ID="rdoclsd" runat="server" AutoPostBack="true" />
报名费收到 <asp:RadioButton ID="FeeReceivedRadio" runat="server" AutoPostBack="true" />
<asp:Button ID="ApproveButton" runat="server" Text="审核通过" />
<asp:Button ID="CloseButton" runat="server" Text="材料收到" />
<asp:Button ID="IncompleteButton" runat="server" Text="信息有误" />
信息有误 <asp:RadioButton ID="IncompleteCheckBox" runat="server" AutoPostBack="true" />
审核状态 <asp:DropDownList ID="drpList" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="1">未提交</asp:ListItem><asp:ListItem Value="2">已提交</asp:ListItem><asp:ListItem Value="3">审核通过</asp:ListItem><asp:ListItem Value="4">材料收到</asp:ListItem><asp:ListItem Value="5">信息有误</asp:ListItem><asp:ListItem Value="6">报名费收到</asp:ListItem><asp:ListItem Value="7">材料和报名费都收到</asp:ListItem></asp:DropDownList>
<asp:Panel ID="ResultPanel" runat="server" />
<asp:Button ID="Button1" runat="server" Text="报名费收到" />
材料和报名费都收到 <asp:RadioButton ID="AllRadio" runat="server" AutoPostBack="true" />
<asp:Button ID="Button2" runat="server" Text="转入" />
</form>
</body>
</html>
