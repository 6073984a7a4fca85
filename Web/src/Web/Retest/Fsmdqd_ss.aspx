<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.Fsmdqd_ss" %>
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
院系 <asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="drpzy" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
笔试总分 <asp:TextBox ID="txtbszf" runat="server" />
笔试系数 <asp:TextBox ID="txtbsxs" runat="server" />
面试总分 <asp:TextBox ID="txtmszf" runat="server" />
面试系数 <asp:TextBox ID="txtmsxs" runat="server" />
折算分数 <asp:TextBox ID="txtzsfs" runat="server" />
修改口语总分 <asp:TextBox ID="txtkyzff" runat="server" />
修改口语系数 <asp:TextBox ID="txtkyxss" runat="server" />
口语总分 <asp:TextBox ID="txtkyzf" runat="server" />
口语系数 <asp:TextBox ID="txtkyxs" runat="server" />
修改听力系数 <asp:TextBox ID="txttlxss" runat="server" />
修改备注 <asp:TextBox ID="txtbzz" runat="server" />
听力系数 <asp:TextBox ID="txttlxs" runat="server" />
备注 <asp:TextBox ID="txtbz" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
听力总分 <asp:TextBox ID="txttlzf" runat="server" />
院系(2) <asp:DropDownList ID="drpyx11" runat="server" />
专业(2) <asp:DropDownList ID="drpzy11" runat="server" />
<asp:DataGrid ID="dgData11" runat="server" />
院系(1) <asp:DropDownList ID="drpyx1" runat="server" />
专业(1) <asp:DropDownList ID="drpzy1" runat="server" />
<asp:HyperLink ID="lnkExit1" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
按成绩排序 <asp:RadioButton ID="rdoSort" runat="server" />
按专业排序 <asp:RadioButton ID="rdoSort1" runat="server" />
<asp:Label ID="lblksbh" runat="server" />
考生编号或姓名 <asp:TextBox ID="txtksbh" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
全选 <input type="checkbox" id="SelAll" runat="server" />
年度 <asp:DropDownList ID="drpnd" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="btnqdfs" runat="server" AlternateText="确定复试" />
<asp:ImageButton ID="btnqxfs" runat="server" AlternateText="取消复试" />
考试方式 <asp:DropDownList ID="drpksfs" runat="server" />
复试已确定 <asp:CheckBox ID="chkfs" runat="server" />
破格 <asp:CheckBox ID="chkpg" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:ImageButton ID="btnqxpgbj" runat="server" AlternateText="取消破格" />
破格复试理由 <asp:TextBox ID="txtzbyj" runat="server" />
<asp:Label ID="lblzbyj" runat="server" />
全部查询结果 <asp:CheckBox ID="chksel" runat="server" />
<span style="display:none"><uc1:SearchNd ID="SearchNd2" runat="server" /></span>
</form>
</body>
</html>
