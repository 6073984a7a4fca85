<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.ExamineeStatisticsPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true"><PagerStyle Visible="false" /><Columns><asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="tjksbh" HeaderText="考生编号" SortExpression="tjksbh" /><asp:TemplateColumn SortExpression="xm"><HeaderTemplate><asp:LinkButton ID="SortByxm" runat="server" CommandName="Sort" CommandArgument="xm" Text="姓名" /></HeaderTemplate><ItemTemplate><%# Eval("xm") %></ItemTemplate></asp:TemplateColumn><asp:TemplateColumn SortExpression="ybkdw"><HeaderTemplate><asp:LinkButton ID="SortByybkdw" runat="server" CommandName="Sort" CommandArgument="ybkdw" Text="原报考单位" /></HeaderTemplate><ItemTemplate><%# Eval("ybkdw") %></ItemTemplate></asp:TemplateColumn><asp:TemplateColumn SortExpression="ybkzy"><HeaderTemplate><asp:LinkButton ID="SortByybkzy" runat="server" CommandName="Sort" CommandArgument="ybkzy" Text="原报考专业" /></HeaderTemplate><ItemTemplate><%# Eval("ybkzy") %></ItemTemplate></asp:TemplateColumn><asp:TemplateColumn SortExpression="tjyx"><HeaderTemplate><asp:LinkButton ID="SortBytjyx" runat="server" CommandName="Sort" CommandArgument="tjyx" Text="调剂院系" /></HeaderTemplate><ItemTemplate><%# Eval("tjyx") %></ItemTemplate></asp:TemplateColumn><asp:TemplateColumn SortExpression="tjzy"><HeaderTemplate><asp:LinkButton ID="SortBytjzy" runat="server" CommandName="Sort" CommandArgument="tjzy" Text="调剂专业" /></HeaderTemplate><ItemTemplate><%# Eval("tjzy") %></ItemTemplate></asp:TemplateColumn><asp:TemplateColumn SortExpression="bklb"><HeaderTemplate><asp:LinkButton ID="SortBybklb" runat="server" CommandName="Sort" CommandArgument="bklb" Text="报考类别" /></HeaderTemplate><ItemTemplate><%# Eval("bklb") %></ItemTemplate></asp:TemplateColumn><asp:TemplateColumn SortExpression="ksly"><HeaderTemplate><asp:LinkButton ID="SortByksly" runat="server" CommandName="Sort" CommandArgument="ksly" Text="考生来源" /></HeaderTemplate><ItemTemplate><%# Eval("ksly") %></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="nd" HeaderText="年度" SortExpression="nd" /><asp:BoundColumn DataField="shbj" HeaderText="审核" SortExpression="shbj" /><asp:BoundColumn DataField="tjzydm" HeaderText="调剂专业码" SortExpression="tjzydm" /><asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="Linkbutton4" runat="server" CommandName="Update" Text="修改" /> <asp:LinkButton ID="Linkbutton5" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<input type="image" id="Image3" runat="server" alt="刷新" />
<asp:Label ID="lblNum" runat="server" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
已提交总分 <asp:TextBox ID="SubmittedTotalScore" runat="server" />
已提交人数 <asp:TextBox ID="SubmittedStudentCount" runat="server" />
面试总分 <asp:TextBox ID="InterviewTotalScore" runat="server" />
面试人数 <asp:TextBox ID="InterviewStudentCount" runat="server" />
录取分数 <asp:TextBox ID="AdmissionScore" runat="server" />
加试总分 <asp:TextBox ID="ExtraTotalScore" runat="server" />
加试人数 <asp:TextBox ID="ExtraStudentCount" runat="server" />
加试成绩 <asp:TextBox ID="ExtraScore" runat="server" />
加试考生 <asp:TextBox ID="ExtraStudents" runat="server" />
学生总人数 <asp:TextBox ID="TotalStudentCount" runat="server" />
待定总数 <asp:TextBox ID="PendingTotal" runat="server" />
总人数 <asp:TextBox ID="TotalStudents" runat="server" />
备注 <asp:TextBox ID="Remark" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
总分 <asp:TextBox ID="TotalScore" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
考生编号 <asp:TextBox ID="ExamineeNumberBox" runat="server" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
<input type="image" id="Image1" runat="server" alt="查询" />
<asp:LinkButton ID="cmdAdd" runat="server" Text="新增" />
<asp:HyperLink ID="cmdExit" runat="server" />
全选 <input type="checkbox" id="SelAll" runat="server" />
<asp:LinkButton ID="cmdPint" runat="server" Text="打印申请表" />
<asp:LinkButton ID="btnPrint" runat="server" Text="打印名单" />
只显示重复考生 <asp:CheckBox ID="DuplicateOnlyCheckBox" runat="server" AutoPostBack="true" />
<asp:Label ID="DuplicateNoticeLabel" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
</form>
</body>
</html>
