<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.ExamineeAdjustmentPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true">
<Columns>
<asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="ksbh" HeaderText="考生编号" SortExpression="ksbh" ReadOnly="true" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" ReadOnly="true" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" ReadOnly="true" SortExpression="xsmc" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" ReadOnly="true" SortExpression="zymc" />
<asp:BoundColumn DataField="bklb" HeaderText="报考类别" ReadOnly="true" SortExpression="bklb" />
<asp:BoundColumn DataField="ksly" HeaderText="考生来源" ReadOnly="true" SortExpression="ksly" />
<asp:BoundColumn DataField="dczt" HeaderText="调剂状态" ReadOnly="true" SortExpression="dczt" />
</Columns>
</asp:DataGrid>
<input type="image" id="Image3" runat="server" alt="刷新" />
<asp:Label ID="lblNum" runat="server" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
本科成绩 <asp:TextBox ID="UndergradScoreBox" runat="server" />
本科比例 <asp:TextBox ID="UndergradRatioBox" runat="server" />
面试成绩 <asp:TextBox ID="InterviewScoreBox" runat="server" />
面试比例 <asp:TextBox ID="InterviewRatioBox" runat="server" />
折算分数 <asp:TextBox ID="ConvertedScoreBox" runat="server" />
科研成绩 <asp:TextBox ID="ResearchScoreBox" runat="server" />
科研比例 <asp:TextBox ID="ResearchRatioBox" runat="server" />
科研总数 <asp:TextBox ID="ResearchTotalBox" runat="server" />
科研系数 <asp:TextBox ID="ResearchCoefficientBox" runat="server" />
总比例 <asp:TextBox ID="TotalRatioBox" runat="server" />
备注合计 <asp:TextBox ID="RemarkTotalBox" runat="server" />
总系数 <asp:TextBox ID="TotalCoefficientBox" runat="server" />
备注 <asp:TextBox ID="RemarkBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
总分 <asp:TextBox ID="TotalScoreBox" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
考生编号或姓名 <asp:TextBox ID="ExamineeSearchBox" runat="server" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
<input type="image" id="Image1" runat="server" alt="查询" />
<asp:LinkButton ID="cmdAdd" runat="server" Text="新增" />
<asp:HyperLink ID="cmdExit" runat="server" />
<asp:Button ID="ConfirmScoreButton" runat="server" Text="确定成绩" />
<asp:Button ID="CancelScoreButton" runat="server" Text="取消成绩" />
调剂专业 <asp:DropDownList ID="TransferMajorDropDown" runat="server" AutoPostBack="true" />
调剂院系 <asp:DropDownList ID="TransferCollegeDropDown" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="ConfirmTransferButton" runat="server" AlternateText="确定调剂" />
<asp:ImageButton ID="CancelTransferButton" runat="server" AlternateText="取消调剂" />
<asp:LinkButton ID="cmdPint" runat="server" Text="打印" />
<table id="LayoutTable" runat="server"></table>
只显示已调剂 <asp:CheckBox ID="TransferredOnlyCheckBox" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
</form>
</body>
</html>
