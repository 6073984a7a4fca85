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
<asp:BoundColumn DataField="sqbh" HeaderText="申请编号" SortExpression="sqbh1" /><asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" /><asp:BoundColumn DataField="xb" HeaderText="性别" SortExpression="xb" /><asp:BoundColumn DataField="ksly" HeaderText="考生来源" SortExpression="ksly" /><asp:BoundColumn DataField="bkyx" HeaderText="报考院系" SortExpression="bkyx" /><asp:BoundColumn DataField="bkzy" HeaderText="报考专业" SortExpression="bkzy" /><asp:BoundColumn DataField="bklb" HeaderText="报考类别" SortExpression="bklb" /><asp:BoundColumn DataField="ds" HeaderText="导师" SortExpression="ds" /><asp:BoundColumn DataField="ksfs" HeaderText="考试方式" SortExpression="ksfs" /><asp:BoundColumn DataField="sqshzt" HeaderText="状态" SortExpression="sqshzt" /><asp:BoundColumn DataField="bmfbj" HeaderText="报名费" SortExpression="bmfbj" /><asp:BoundColumn DataField="sqrq" HeaderText="申请日期" SortExpression="sqrq" /><asp:BoundColumn DataField="xxywps" HeaderText="信息有误批示" SortExpression="xxywps" />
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
