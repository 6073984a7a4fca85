<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.CandidateReviewPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
<input type="image" id="Image3" runat="server" alt="刷新" />
<asp:Label ID="lblNum" runat="server" />
院系 <asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="drpzy" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
笔试总分 <asp:TextBox ID="WrittenTotalScore" runat="server" />
笔试系数 <asp:TextBox ID="WrittenCoefficient" runat="server" />
面试总分 <asp:TextBox ID="InterviewTotalScore" runat="server" />
面试系数 <asp:TextBox ID="InterviewCoefficient" runat="server" />
总分 <asp:TextBox ID="TotalScore" runat="server" />
考试最终总分 <asp:TextBox ID="ExamTotalScoreFinal" runat="server" />
考试最终系数 <asp:TextBox ID="ExamCoefficientFinal" runat="server" />
考试总分 <asp:TextBox ID="ExamTotalScore" runat="server" />
考试系数 <asp:TextBox ID="ExamCoefficient" runat="server" />
综合最终系数 <asp:TextBox ID="ComprehensiveCoefficientFinal" runat="server" />
附加备注 <asp:TextBox ID="RemarkExtra" runat="server" />
综合系数 <asp:TextBox ID="ComprehensiveCoefficient" runat="server" />
备注 <asp:TextBox ID="Remark" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
综合总分 <asp:TextBox ID="ComprehensiveTotalScore" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
考生编号或姓名 <asp:TextBox ID="ExamNumberBox" runat="server" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
<input type="image" id="Image1" runat="server" alt="查询" />
全选 <input type="checkbox" id="SelAll" runat="server" />
<asp:LinkButton ID="cmdAdd" runat="server" Text="新增" />
<asp:HyperLink ID="cmdExit" runat="server" />
<asp:Button ID="ConfirmRetestButton" runat="server" Text="确定复试" />
<asp:Button ID="CancelRetestButton" runat="server" Text="取消复试" />
已审核 <asp:RadioButton ID="ApprovedRadio" runat="server" AutoPostBack="true" />
未审核 <asp:RadioButton ID="PendingRadio" runat="server" AutoPostBack="true" />
审核意见 <asp:TextBox ID="ReviewOpinionBox" runat="server" />
<asp:ImageButton ID="ApproveButton" runat="server" AlternateText="审核通过" />
<asp:ImageButton ID="RevokeButton" runat="server" AlternateText="撤消" />
按院系复试标准审核 <asp:CheckBox ID="chksel" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
</form>
</body>
</html>
