<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.MasterRetestStatsPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
博士总分 <asp:TextBox ID="PhdTotalScoreBox" runat="server" />
博士人数 <asp:TextBox ID="PhdCountBox" runat="server" />
硕士总分 <asp:TextBox ID="MasterTotalScoreBox" runat="server" />
硕士人数 <asp:TextBox ID="MasterCountBox" runat="server" />
录取总数 <asp:TextBox ID="AdmissionTotalBox" runat="server" />
科研总分 <asp:TextBox ID="ResearchTotalScoreBox" runat="server" />
科研人数 <asp:TextBox ID="ResearchCountBox" runat="server" />
科研成绩 <asp:TextBox ID="ResearchScoreBox" runat="server" />
科研人数(2) <asp:TextBox ID="ResearchNumberBox" runat="server" />
总人数 <asp:TextBox ID="TotalCountBox" runat="server" />
标准总分 <asp:TextBox ID="StandardTotalBox" runat="server" />
总数 <asp:TextBox ID="TotalNumberBox" runat="server" />
标准 <asp:TextBox ID="StandardBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
总分 <asp:TextBox ID="TotalScoreBox" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
院系 <asp:DropDownList ID="DepartmentList" runat="server" />
年度 <asp:DropDownList ID="YearList" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
