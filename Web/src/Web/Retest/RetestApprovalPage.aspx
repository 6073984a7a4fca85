<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.RetestApprovalPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="yxsh" HeaderText="院系代码" />
<asp:TemplateColumn SortExpression="yxmc"><HeaderTemplate><asp:LinkButton ID="SortByyxmc" runat="server" CommandName="Sort" CommandArgument="yxmc" Text="院系" /></HeaderTemplate><ItemTemplate><%# Eval("yxmc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="mssj"><HeaderTemplate><asp:LinkButton ID="SortBymssj" runat="server" CommandName="Sort" CommandArgument="mssj" Text="面试时间" /></HeaderTemplate><ItemTemplate><%# Eval("mssj") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="msdz"><HeaderTemplate><asp:LinkButton ID="SortBymsdz" runat="server" CommandName="Sort" CommandArgument="msdz" Text="面试地点" /></HeaderTemplate><ItemTemplate><%# Eval("msdz") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="fstz"><HeaderTemplate><asp:LinkButton ID="SortByfstz" runat="server" CommandName="Sort" CommandArgument="fstz" Text="复试通知" /></HeaderTemplate><ItemTemplate><%# Eval("fstz") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="fsxz"><HeaderTemplate><asp:LinkButton ID="SortByfsxz" runat="server" CommandName="Sort" CommandArgument="fsxz" Text="复试须知" /></HeaderTemplate><ItemTemplate><%# Eval("fsxz") %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<input type="image" id="Image3" runat="server" alt="查询" />
院系 <asp:DropDownList ID="drpyx" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
博士总分 <asp:TextBox ID="PhdTotalScoreTextBox" runat="server" />
博士名额 <asp:TextBox ID="PhdQuotaTextBox" runat="server" />
硕士总分 <asp:TextBox ID="MasterTotalScoreTextBox" runat="server" />
硕士名额 <asp:TextBox ID="MasterQuotaTextBox" runat="server" />
录取方式 <asp:TextBox ID="AdmissionMethodTextBox" runat="server" />
科研总分 <asp:TextBox ID="ResearchScoreTotalTextBox" runat="server" />
科研名额 <asp:TextBox ID="ResearchQuotaTextBox" runat="server" />
科研成绩 <asp:TextBox ID="ResearchScoreTextBox" runat="server" />
科研人数 <asp:TextBox ID="ResearchCountTextBox" runat="server" />
调剂名额 <asp:TextBox ID="TransferQuotaTextBox" runat="server" />
基本总数 <asp:TextBox ID="BaseTotalTextBox" runat="server" />
调剂人数 <asp:TextBox ID="TransferCountTextBox" runat="server" />
备注 <asp:TextBox ID="RemarkTextBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
调剂分数 <asp:TextBox ID="TransferScoreTextBox" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:RadioButton ID="FirstOptionRadio" runat="server" />
<asp:RadioButton ID="SecondOptionRadio" runat="server" />
免试 <asp:CheckBox ID="ExemptCheckBox" runat="server" />
考试方式 <asp:DropDownList ID="ExamTypeDropDown" runat="server" />
<input type="image" id="Image1" runat="server" alt="审核通过" />
未确认 <asp:RadioButton ID="rdowqr" runat="server" />
<input type="image" id="Image4" runat="server" alt="撤销审核" />
出生日期 <igtxt:WebDateTimeEdit ID="BirthDateEdit" runat="server" />
已审核 <asp:RadioButton ID="rdoysh" runat="server" />
未审核 <asp:RadioButton ID="rdowsh" runat="server" />
已确认 <asp:RadioButton ID="ConfirmedRadio" runat="server" />
<asp:Label ID="RecordCountLabel" runat="server" />
</form>
</body>
</html>
