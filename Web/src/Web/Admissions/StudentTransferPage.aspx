<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.StudentTransferPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register Src="~/Web/WebControl/SearchNd.ascx" TagName="SearchNd" TagPrefix="uc1" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true">
<PagerStyle Visible="false" />
<Columns>
<asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="xh" SortExpression="xh" ReadOnly="true" />
<asp:BoundColumn DataField="ksbh" SortExpression="ksbh" ReadOnly="true" />
<asp:BoundColumn DataField="xm" SortExpression="xm" ReadOnly="true" />
<asp:BoundColumn DataField="zjhm" SortExpression="zjhm" ReadOnly="true" />
<asp:BoundColumn DataField="yxsh" SortExpression="yxsh" ReadOnly="true" />
<asp:BoundColumn DataField="zydm" SortExpression="zydm" ReadOnly="true" />
</Columns>
</asp:DataGrid>
院系 <asp:DropDownList ID="FacultyDropDown" runat="server" AutoPostBack="true" />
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
院系二 <asp:DropDownList ID="drpyx11" runat="server" />
专业二 <asp:DropDownList ID="drpzy11" runat="server" />
<asp:DataGrid ID="dgData11" runat="server" />
院系一 <asp:DropDownList ID="drpyx1" runat="server" />
专业一 <asp:DropDownList ID="drpzy1" runat="server" />
<asp:HyperLink ID="lnkExit1" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:Label ID="lblksbh" runat="server" />
考生编号 <asp:TextBox ID="ExamNumberBox" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:Button ID="Button1" runat="server" Text="转入" />
<asp:Label ID="lbljlzs" runat="server" />
全选 <input type="checkbox" id="SelAll" runat="server" />
<uc1:SearchNd ID="SearchNd2" runat="server" />
未转入学籍 <asp:RadioButton ID="NotAdmittedRadio" runat="server" GroupName="zrbj" />
已转入学籍 <asp:RadioButton ID="rdok" runat="server" GroupName="zrbj" />
入学日期 <igtxt:WebDateTimeEdit ID="txtrxrq" runat="server" />
</form>
</body>
</html>
