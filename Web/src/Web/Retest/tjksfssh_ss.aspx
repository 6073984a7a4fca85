<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.RetestAdmissionPage" %>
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
<asp:BoundColumn DataField="status" HeaderText="复试状态" ReadOnly="true" SortExpression="status" />
<asp:BoundColumn DataField="shyj" HeaderText="审核意见" ReadOnly="true" SortExpression="shyj" />
<asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdEdit" runat="server" CommandName="Update" Text="修改" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Label ID="lblNum" runat="server" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
本科总分 <asp:TextBox ID="BachelorTotalScoreBox" runat="server" />
本科科目数 <asp:TextBox ID="BachelorSubjectCountBox" runat="server" />
硕士总分 <asp:TextBox ID="MasterTotalScoreBox" runat="server" />
硕士科目数 <asp:TextBox ID="MasterSubjectCountBox" runat="server" />
考试总分 <asp:TextBox ID="ExamTotalScoreBox" runat="server" />
科研总分 <asp:TextBox ID="ResearchTotalScoreBox" runat="server" />
科研科目数 <asp:TextBox ID="ResearchSubjectCountBox" runat="server" />
科研成绩 <asp:TextBox ID="ResearchScoreBox" runat="server" />
科研科目 <asp:TextBox ID="ResearchSubjectBox" runat="server" />
听力科目数 <asp:TextBox ID="ListeningSubjectCountBox" runat="server" />
标准总分 <asp:TextBox ID="StandardTotalBox" runat="server" />
听力科目 <asp:TextBox ID="ListeningSubjectBox" runat="server" />
备注 <asp:TextBox ID="RemarkBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
听力总分 <asp:TextBox ID="ListeningTotalScoreBox" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
考生编号或姓名 <asp:TextBox ID="ExamineeSearchBox" runat="server" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
<asp:HyperLink ID="cmdExit" runat="server" />
<input type="image" id="Image1" runat="server" alt="查询" />
<asp:RadioButton ID="YesRadio" runat="server" AutoPostBack="true" GroupName="qdzt" Text="已确定" />
<asp:RadioButton ID="NoRadio" runat="server" AutoPostBack="true" GroupName="qdzt" Text="未确定" Checked="true" />
<asp:ImageButton ID="ConfirmRetestButton" runat="server" AlternateText="审核通过" />
<asp:ImageButton ID="CancelRetestButton" runat="server" AlternateText="取消审核" />
<asp:TextBox ID="TextBox1" style="display:none" runat="server" />
审核意见 <asp:TextBox ID="ReviewOpinionBox" runat="server" />
<asp:LinkButton ID="cmdPint" runat="server" Text="打印" />
按院系复试标准审核 <asp:CheckBox ID="chksel" runat="server" />
<asp:LinkButton ID="RetestListButton" runat="server" Text="打印清单" />
<webdiyer:AspNetPager ID="pager" runat="server" />
全选 <input type="checkbox" id="SelAll" runat="server" />
</form>
</body>
</html>
