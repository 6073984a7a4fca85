<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.RetestListPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" PageSize="15">
<PagerStyle Visible="false" />
<Columns>
<asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="ksbh" HeaderText="考生编号" SortExpression="ksbh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" SortExpression="xsmc" />
<asp:BoundColumn DataField="bkzy" HeaderText="报考专业" SortExpression="bkzy" />
<asp:BoundColumn DataField="bkbdxm" HeaderText="导师" SortExpression="bkbdxm" />
<asp:BoundColumn DataField="wgycj" HeaderText="外国语" SortExpression="wgycj" />
<asp:BoundColumn DataField="ywk1cj" HeaderText="业务课一" SortExpression="ywk1cj" />
<asp:BoundColumn DataField="ywk2cj" HeaderText="业务课二" SortExpression="ywk2cj" />
<asp:BoundColumn DataField="zf" HeaderText="总分" SortExpression="zf" />
<asp:BoundColumn DataField="fsbj" HeaderText="复试" SortExpression="fsbj" />
<asp:BoundColumn DataField="zbyj" HeaderText="招办意见" SortExpression="zbyj" />
</Columns>
</asp:DataGrid>
<asp:Label ID="lblNum" runat="server" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
本科总分 <asp:TextBox ID="UndergradTotalScoreBox" runat="server" />
本科人数 <asp:TextBox ID="UndergradCountBox" runat="server" />
硕士总分 <asp:TextBox ID="MasterTotalScoreBox" runat="server" />
硕士人数 <asp:TextBox ID="MasterCountBox" runat="server" />
录取总分 <asp:TextBox ID="TotalAdmitScoreBox" runat="server" />
科研成绩合计 <asp:TextBox ID="ResearchScoreSumBox" runat="server" />
科研人数合计 <asp:TextBox ID="ResearchCountSumBox" runat="server" />
科研成绩 <asp:TextBox ID="ResearchScoreBox" runat="server" />
科研人数 <asp:TextBox ID="ResearchCountBox" runat="server" />
限额总数 <asp:TextBox ID="TotalLimitCountBox" runat="server" />
标准总分 <asp:TextBox ID="StandardTotalBox" runat="server" />
总人数 <asp:TextBox ID="TotalCountBox" runat="server" />
标准 <asp:TextBox ID="StandardBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
总分 <asp:TextBox ID="TotalScoreBox" runat="server" />
第二院系 <asp:DropDownList ID="CollegeDropDownSecond" runat="server" />
第二专业 <asp:DropDownList ID="MajorDropDownSecond" runat="server" />
<asp:DataGrid ID="dgData11" runat="server" />
第三院系 <asp:DropDownList ID="CollegeDropDownThird" runat="server" />
第三专业 <asp:DropDownList ID="MajorDropDownThird" runat="server" />
<asp:HyperLink ID="lnkExit1" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
按成绩排序 <asp:RadioButton ID="rdoSort" runat="server" />
按考生编号排序 <asp:RadioButton ID="rdoSort1" runat="server" />
<asp:Label ID="ExamineeNumberLabel" runat="server" />
考生编号或姓名 <asp:TextBox ID="ExamineeNumberBox" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
全选 <input type="checkbox" id="SelAll" runat="server" />
<asp:ImageButton ID="ConfirmRetestButton" runat="server" AlternateText="确定复试" />
<asp:ImageButton ID="CancelRetestButton" runat="server" AlternateText="取消复试" />
考试方式 <asp:DropDownList ID="ExamMethodDropDown" runat="server" />
复试已确定 <asp:CheckBox ID="RetestConfirmedCheck" runat="server" />
<asp:LinkButton ID="SubmitButton" runat="server" Text="提交" />
破格 <asp:CheckBox ID="EvaluatedCheck" runat="server" />
<asp:ImageButton ID="CancelEvaluationButton" runat="server" AlternateText="取消破格" />
<asp:Label ID="RemarkLabel" runat="server" />
备注 <asp:TextBox ID="RemarkBox" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
</form>
</body>
</html>
