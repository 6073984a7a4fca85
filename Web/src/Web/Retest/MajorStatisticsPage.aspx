<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.MajorStatisticsPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
推免总数 <asp:TextBox ID="RecommendedTotalBox" runat="server" />
推免人数 <asp:TextBox ID="RecommendedCountBox" runat="server" />
面试总数 <asp:TextBox ID="InterviewTotalBox" runat="server" />
面试人数 <asp:TextBox ID="InterviewCountBox" runat="server" />
录取分数 <asp:TextBox ID="AdmissionScoreBox" runat="server" />
研究生最终总数 <asp:TextBox ID="PostgradTotalFinalBox" runat="server" />
研究生上线人数 <asp:TextBox ID="PostgradCutoffCountBox" runat="server" />
研究生总数 <asp:TextBox ID="PostgradTotalBox" runat="server" />
研究生分数线 <asp:TextBox ID="PostgradCutoffBox" runat="server" />
上线总人数 <asp:TextBox ID="TotalCutoffCountBox" runat="server" />
附加备注 <asp:TextBox ID="RemarkExtraBox" runat="server" />
总分线 <asp:TextBox ID="TotalCutoffBox" runat="server" />
备注 <asp:TextBox ID="RemarkBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
总分 <asp:TextBox ID="TotalScoreBox" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
