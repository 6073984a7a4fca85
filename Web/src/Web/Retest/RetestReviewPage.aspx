<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.RetestReviewPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register Src="~/Web/WebControl/SearchNd.ascx" TagName="SearchNd" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" PageSize="15">
<PagerStyle Visible="false" />
<Columns>
<asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="ksbh" HeaderText="考生编号" SortExpression="ksbh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" SortExpression="xsmc" />
<asp:BoundColumn DataField="bkzy" HeaderText="报考专业" SortExpression="bkzy" />
<asp:BoundColumn DataField="ksfs" HeaderText="考试方式" SortExpression="ksfs" />
<asp:BoundColumn DataField="zf" HeaderText="总分" SortExpression="zf" />
<asp:BoundColumn DataField="fsbj" HeaderText="复试" SortExpression="fsbj" />
<asp:BoundColumn DataField="zbyj" HeaderText="招办意见" SortExpression="zbyj" />
</Columns>
</asp:DataGrid>
<asp:Label ID="lblNum" runat="server" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
笔试总分 <asp:TextBox ID="BsTotalScoreBox" runat="server" />
笔试系数 <asp:TextBox ID="BsCoefficientBox" runat="server" />
面试总分 <asp:TextBox ID="MsTotalScoreBox" runat="server" />
面试系数 <asp:TextBox ID="MsCoefficientBox" runat="server" />
折算分数 <asp:TextBox ID="ZsScoreBox" runat="server" />
口语总分 <asp:TextBox ID="KyTotalScoreBox" runat="server" />
口语系数 <asp:TextBox ID="KyCoefficientBox" runat="server" />
口语成绩 <asp:TextBox ID="KyScoreBox" runat="server" />
口语单科成绩 <asp:TextBox ID="KySubScoreBox" runat="server" />
听力系数 <asp:TextBox ID="TlCoefficientBox" runat="server" />
备注合计 <asp:TextBox ID="BzTotalBox" runat="server" />
听力单科成绩 <asp:TextBox ID="TlSubScoreBox" runat="server" />
备注 <asp:TextBox ID="RemarkBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
听力总分 <asp:TextBox ID="TlTotalScoreBox" runat="server" />
第二院系 <asp:DropDownList ID="SecondCollegeDropDown" runat="server" />
第二专业 <asp:DropDownList ID="SecondMajorDropDown" runat="server" />
<asp:DataGrid ID="dgData11" runat="server" />
第三院系 <asp:DropDownList ID="ThirdCollegeDropDown" runat="server" />
第三专业 <asp:DropDownList ID="ThirdMajorDropDown" runat="server" />
<asp:HyperLink ID="lnkExit1" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
按成绩排序 <asp:RadioButton ID="rdoSort" runat="server" />
按专业排序 <asp:RadioButton ID="rdoSort1" runat="server" />
<asp:Label ID="ExamineeNoLabel" runat="server" />
考生编号 <asp:TextBox ID="ExamineeNoBox" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
全选 <input type="checkbox" id="SelAll" runat="server" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="ConfirmRetestButton" runat="server" AlternateText="确认" />
<asp:ImageButton ID="CancelRetestButton" runat="server" AlternateText="取消" />
考试方式 <asp:DropDownList ID="ExamTypeDropDown" runat="server" />
已破格 <asp:CheckBox ID="ReviewedCheck" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
按院系复试标准审核 <asp:CheckBox ID="chksel" runat="server" />
<span style="display:none"><uc1:SearchNd ID="SearchNd2" runat="server" /></span>
</form>
</body>
</html>
