<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.TransferReviewPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true">
<PagerStyle Visible="false" />
<Columns>
<asp:BoundColumn DataField="ksbh" ReadOnly="true" Visible="false" />
<asp:BoundColumn DataField="ksbh" HeaderText="考生编号" SortExpression="ksbh" ReadOnly="true" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" ReadOnly="true" SortExpression="xm" />
<asp:BoundColumn DataField="ybkdw" HeaderText="原报考单位" ReadOnly="true" SortExpression="ybkdw" />
<asp:BoundColumn DataField="ybkzy" HeaderText="原报考专业" ReadOnly="true" SortExpression="ybkzy" />
<asp:BoundColumn DataField="tjyx" HeaderText="调剂院系" ReadOnly="true" SortExpression="tjyx" />
<asp:BoundColumn DataField="nd" ReadOnly="true" Visible="false" />
<asp:BoundColumn DataField="tjzy" HeaderText="调剂专业" ReadOnly="true" SortExpression="tjzy" />
<asp:BoundColumn DataField="bklb" HeaderText="报考类别" ReadOnly="true" SortExpression="bklb" />
<asp:BoundColumn DataField="ksly" HeaderText="考生来源" ReadOnly="true" SortExpression="ksly" />
<asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdEdit" runat="server" CommandName="Update" Text="修改" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Label ID="lblNum" runat="server" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
笔试成绩 <asp:TextBox ID="WrittenScoreBox" runat="server" />
笔试权重 <asp:TextBox ID="WrittenWeightBox" runat="server" />
面试成绩 <asp:TextBox ID="InterviewScoreBox" runat="server" />
面试权重 <asp:TextBox ID="InterviewWeightBox" runat="server" />
总分 <asp:TextBox ID="TotalScoreBox" runat="server" />
资格成绩 <asp:TextBox ID="QualifyingScoreBox" runat="server" />
资格权重 <asp:TextBox ID="QualifyingWeightBox" runat="server" />
综合成绩 <asp:TextBox ID="ComprehensiveScoreBox" runat="server" />
综合权重 <asp:TextBox ID="ComprehensiveWeightBox" runat="server" />
复试权重 <asp:TextBox ID="ReviewWeightBox" runat="server" />
加试成绩 <asp:TextBox ID="ExtraScoreBox" runat="server" />
复试系数 <asp:TextBox ID="ReviewCoefficientBox" runat="server" />
备注 <asp:TextBox ID="RemarkBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
复试成绩 <asp:TextBox ID="ReviewScoreBox" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
考生编号 <asp:TextBox ID="ExamineeNumberBox" runat="server" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
<asp:HyperLink ID="cmdExit" runat="server" />
<input type="image" id="Image1" runat="server" alt="查询" />
全选 <input type="checkbox" id="SelAll" runat="server" />
<asp:ImageButton ID="ConfirmPassButton" runat="server" AlternateText="审核通过" />
<asp:ImageButton ID="ConfirmCancelButton" runat="server" AlternateText="取消审核" />
<asp:TextBox ID="TextBox1" style="display:none" runat="server" />
作废标志 <asp:CheckBox ID="RowSelectCheck" runat="server" />
院系意见 <asp:TextBox ID="CollegeOpinionBox" runat="server" />
<asp:RadioButton ID="UnreviewedRadio" runat="server" AutoPostBack="true" GroupName="shzt" Text="未审核" Checked="true" />
<asp:RadioButton ID="VoidedRadio" runat="server" AutoPostBack="true" GroupName="shzt" Text="已作废" />
<asp:RadioButton ID="ReviewedRadio" runat="server" AutoPostBack="true" GroupName="shzt" Text="已审核" />
<webdiyer:AspNetPager ID="pager" runat="server" />
</form>
</body>
</html>
