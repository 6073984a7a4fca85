<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions3.ExamineeRosterPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:DropDownList ID="CollegeList" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="MajorList" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
<asp:TextBox ID="BachelorTotalScoreBox" runat="server" />
<asp:TextBox ID="BachelorCountBox" runat="server" />
<asp:TextBox ID="InterviewTotalScoreBox" runat="server" />
<asp:TextBox ID="InterviewCountBox" runat="server" />
<asp:TextBox ID="TotalScoreBox" runat="server" />
<asp:TextBox ID="PostgradTotalScoreBox" runat="server" />
<asp:TextBox ID="PostgradSubtotalCountBox" runat="server" />
<asp:TextBox ID="PostgradScoreBox" runat="server" />
<asp:TextBox ID="PostgradCountBox" runat="server" />
<asp:TextBox ID="RegularSubtotalCountBox" runat="server" />
<asp:TextBox ID="SecondRemarkBox" runat="server" />
<asp:TextBox ID="RegularCountBox" runat="server" />
<asp:TextBox ID="RemarkBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
<asp:TextBox ID="RegularTotalScoreBox" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DropDownList ID="YearList" runat="server" AutoPostBack="true" />
<asp:CheckBox ID="ConfirmedCheckBox" runat="server" />
<asp:DropDownList ID="ExamMethodList" runat="server" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
<asp:LinkButton ID="cmdPint" runat="server" Text="打印" />
</form>
</body>
</html>
