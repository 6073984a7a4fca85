<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions3.ExamineeRosterPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
<input type="image" id="Image3" runat="server" alt="查询" />
院系 <asp:DropDownList ID="CollegeList" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorList" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
笔试总分 <asp:TextBox ID="BachelorTotalScoreBox" runat="server" />
笔试系数 <asp:TextBox ID="BachelorCountBox" runat="server" />
面试总分 <asp:TextBox ID="InterviewTotalScoreBox" runat="server" />
面试系数 <asp:TextBox ID="InterviewCountBox" runat="server" />
折算分数 <asp:TextBox ID="TotalScoreBox" runat="server" />
修改口语总分 <asp:TextBox ID="PostgradTotalScoreBox" runat="server" />
修改口语系数 <asp:TextBox ID="PostgradSubtotalCountBox" runat="server" />
口语总分 <asp:TextBox ID="PostgradScoreBox" runat="server" />
口语系数 <asp:TextBox ID="PostgradCountBox" runat="server" />
修改听力系数 <asp:TextBox ID="RegularSubtotalCountBox" runat="server" />
修改备注 <asp:TextBox ID="SecondRemarkBox" runat="server" />
听力系数 <asp:TextBox ID="RegularCountBox" runat="server" />
备注 <asp:TextBox ID="RemarkBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
听力总分 <asp:TextBox ID="RegularTotalScoreBox" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
年度 <asp:DropDownList ID="YearList" runat="server" AutoPostBack="true" />
备用选项 <asp:CheckBox ID="ConfirmedCheckBox" runat="server" />
考试方式 <asp:DropDownList ID="ExamMethodList" runat="server" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
<asp:LinkButton ID="cmdPint" runat="server" Text="打印" />
</form>
</body>
</html>
