<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.ApplicationReviewPage2" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" PageSize="15">
<PagerStyle Visible="false" />
<Columns>
<asp:BoundColumn DataField="id" ReadOnly="true" Visible="false" />
<asp:BoundColumn DataField="id" ReadOnly="true" Visible="false" />
<asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="sqbh"><HeaderTemplate><asp:LinkButton ID="SortBysqbh" runat="server" CommandName="Sort" CommandArgument="sqbh" Text="申请编号" /></HeaderTemplate><ItemTemplate><%# Eval("sqbh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="xm"><HeaderTemplate><asp:LinkButton ID="SortByxm" runat="server" CommandName="Sort" CommandArgument="xm" Text="姓名" /></HeaderTemplate><ItemTemplate><%# Eval("xm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="byyx"><HeaderTemplate><asp:LinkButton ID="SortBybyyx" runat="server" CommandName="Sort" CommandArgument="byyx" Text="毕业院校" /></HeaderTemplate><ItemTemplate><%# Eval("byyx") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="cclb"><HeaderTemplate><asp:LinkButton ID="SortBycclb" runat="server" CommandName="Sort" CommandArgument="cclb" Text="层次类别" /></HeaderTemplate><ItemTemplate><%# Eval("cclb") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="byzy"><HeaderTemplate><asp:LinkButton ID="SortBybyzy" runat="server" CommandName="Sort" CommandArgument="byzy" Text="毕业专业" /></HeaderTemplate><ItemTemplate><%# Eval("byzy") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="pm"><HeaderTemplate><asp:LinkButton ID="SortBypm" runat="server" CommandName="Sort" CommandArgument="pm" Text="专业排名" /></HeaderTemplate><ItemTemplate><%# Eval("pm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="sqyx"><HeaderTemplate><asp:LinkButton ID="SortBysqyx" runat="server" CommandName="Sort" CommandArgument="sqyx" Text="申请院系" /></HeaderTemplate><ItemTemplate><%# Eval("sqyx") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="sqzy"><HeaderTemplate><asp:LinkButton ID="SortBysqzy" runat="server" CommandName="Sort" CommandArgument="sqzy" Text="申请专业" /></HeaderTemplate><ItemTemplate><%# Eval("sqzy") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="status"><HeaderTemplate><asp:LinkButton ID="SortBystatus" runat="server" CommandName="Sort" CommandArgument="status" Text="审核状态" /></HeaderTemplate><ItemTemplate><%# Eval("status") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdEdit" runat="server" CommandName="Update" Text="修改" /> <asp:LinkButton ID="LinkButton1" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<input type="image" id="Image3" runat="server" alt="查询" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
笔试总分 <asp:TextBox ID="RecommendTotalScoreBox" runat="server" />
笔试系数 <asp:TextBox ID="RecommendCoefficientBox" runat="server" />
面试总分 <asp:TextBox ID="InterviewTotalScoreBox" runat="server" />
面试系数 <asp:TextBox ID="InterviewCoefficientBox" runat="server" />
折算分数 <asp:TextBox ID="AdmissionScoreBox" runat="server" />
修改口语总分 <asp:TextBox ID="ResearchTotalScoreBox" runat="server" />
修改口语系数 <asp:TextBox ID="ResearchCoefficientBox" runat="server" />
口语总分 <asp:TextBox ID="ResearchScoreBox" runat="server" />
口语系数 <asp:TextBox ID="ResearchRatioBox" runat="server" />
修改听力系数 <asp:TextBox ID="ComprehensiveCoefficientBox" runat="server" />
修改备注 <asp:TextBox ID="StandardTotalBox" runat="server" />
听力系数 <asp:TextBox ID="ComprehensiveRatioBox" runat="server" />
备注 <asp:TextBox ID="RemarkBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
听力总分 <asp:TextBox ID="ComprehensiveTotalScoreBox" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" />
<asp:RadioButton ID="FirstChoiceRadio" runat="server" />
<asp:RadioButton ID="SecondChoiceRadio" runat="server" />
推免生 <asp:CheckBox ID="InterviewedCheckBox" runat="server" />
考试方式 <asp:DropDownList ID="ExamMethodDropDown" runat="server" />
<asp:RadioButton ID="rdows" runat="server" AutoPostBack="true" GroupName="shzt" Text="未审核" Checked="true" />
<asp:RadioButton ID="rdoys" runat="server" AutoPostBack="true" GroupName="shzt" Text="已审核" />
<input type="image" id="Image1" runat="server" alt="审核合格" />
申请编号或姓名 <asp:TextBox ID="ExamineeNumberBox" runat="server" />
<input type="image" id="Image4" runat="server" alt="审核不合格" />
<input type="image" id="Image5" runat="server" alt="撤消" />
<input type="image" id="Image6" runat="server" alt="调剂" />
<input type="image" id="Image7" runat="server" alt="取消资格" />
申请状态 <asp:DropDownList ID="ApplyStatusDropDown" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="0">招办等待考生书面申请材料</asp:ListItem><asp:ListItem Value="1">申请信息招办审核合格递交院系审核</asp:ListItem><asp:ListItem Value="-1">申请信息招办审核不合格谢谢申请</asp:ListItem><asp:ListItem Value="2">己被院系拟面试等待招办确认</asp:ListItem><asp:ListItem Value="-2">申请信息院系审核不合格退回招办</asp:ListItem><asp:ListItem Value="3">招办己确认面试资格</asp:ListItem><asp:ListItem Value="-3">申请信息院系审核不合格条件不符合谢谢申请</asp:ListItem><asp:ListItem Value="4">己被院系拟录取等待招办确认</asp:ListItem><asp:ListItem Value="-4">面试不合格退回招办</asp:ListItem><asp:ListItem Value="5">招办确认拟录取</asp:ListItem><asp:ListItem Value="-5">条件不符合谢谢申请</asp:ListItem></asp:DropDownList>
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
<input type="image" id="Image8" runat="server" alt="标记材料" />
高校性质 <asp:DropDownList ID="ClassCategoryDropDown" runat="server" />
考生来源 <asp:DropDownList ID="ExamSourceDropDown" runat="server"><asp:ListItem Value="2">全部</asp:ListItem><asp:ListItem Value="1">本校</asp:ListItem><asp:ListItem Value="0">外校</asp:ListItem></asp:DropDownList>
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入" />
数据文件 <input type="file" id="upFile" runat="server" />
出生日期 <igtxt:WebDateTimeEdit ID="BirthDateBox" runat="server" />
</form>
</body>
</html>
