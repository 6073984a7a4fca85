<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions4.AdmissionStatsPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
笔试总分 <asp:TextBox ID="BsTotalScore" runat="server" />
笔试系数 <asp:TextBox ID="BsScoreCount" runat="server" />
面试总分 <asp:TextBox ID="MsTotalScore" runat="server" />
面试系数 <asp:TextBox ID="MsScoreCount" runat="server" />
折算分数 <asp:TextBox ID="EnrollmentScore" runat="server" />
修改口语总分 <asp:TextBox ID="ResearchTotalScore" runat="server" />
修改口语系数 <asp:TextBox ID="ResearchScoreSum" runat="server" />
口语总分 <asp:TextBox ID="ResearchScore" runat="server" />
口语系数 <asp:TextBox ID="ResearchScoreCount" runat="server" />
修改听力系数 <asp:TextBox ID="ListeningScoreSum" runat="server" />
修改备注 <asp:TextBox ID="RemarkTotal" runat="server" />
听力系数 <asp:TextBox ID="ListeningScoreCount" runat="server" />
备注 <asp:TextBox ID="Remark" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
听力总分 <asp:TextBox ID="ListeningTotalScore" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
