<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.ScoreBrowsePage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" PageSize="10">
<PagerStyle Visible="false" />
<Columns>
<asp:BoundColumn DataField="ksbh" HeaderText="考生编号" SortExpression="ksbh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="cscj" HeaderText="初试成绩" SortExpression="cscj" />
<asp:BoundColumn DataField="fscj" HeaderText="复试成绩" SortExpression="fscj" />
<asp:BoundColumn DataField="zhcj" HeaderText="综合成绩" SortExpression="zhcj" />
<asp:BoundColumn DataField="xlm" HeaderText="学历" SortExpression="xlm" />
<asp:BoundColumn DataField="xwm" HeaderText="学位" SortExpression="xwm" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdUpdate" runat="server" CommandName="Update" Text="修改" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:Label ID="lblNum" runat="server" />
院系 <asp:DropDownList ID="FacultyDrop" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorDrop" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
笔试成绩因数 <asp:TextBox ID="WrittenScoreFactorBox" runat="server" />
笔试系数 <asp:TextBox ID="WrittenCoefficientBox" runat="server" />
面试成绩因数 <asp:TextBox ID="InterviewScoreFactorBox" runat="server" />
面试系数 <asp:TextBox ID="InterviewCoefficientBox" runat="server" />
折算方式 <asp:TextBox ID="ConversionMethodBox" runat="server" />
口语成绩因数 <asp:TextBox ID="OralScoreFactorBox" runat="server" />
口语系数 <asp:TextBox ID="OralCoefficientBox" runat="server" />
口语因数 <asp:TextBox ID="OralFactorBox" runat="server" />
口语成绩系数 <asp:TextBox ID="OralScoreCoefficientBox" runat="server" />
听力系数 <asp:TextBox ID="ListeningCoefficientBox" runat="server" />
备注因数 <asp:TextBox ID="RemarkFactorBox" runat="server" />
听力因数 <asp:TextBox ID="ListeningFactorBox" runat="server" />
备注 <asp:TextBox ID="RemarkBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
听力成绩因数 <asp:TextBox ID="ListeningScoreFactorBox" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
考生编号或姓名 <asp:TextBox ID="ExamineeSearchBox" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
</form>
</body>
</html>
