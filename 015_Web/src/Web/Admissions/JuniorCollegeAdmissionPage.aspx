<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.JuniorCollegeAdmissionPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="ksbh" HeaderText="考生编号" SortExpression="ksbh" />
<asp:BoundColumn DataField="xh" HeaderText="学号" SortExpression="xh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="xb" HeaderText="性别" SortExpression="xb" />
<asp:BoundColumn DataField="ksfs" HeaderText="考试方式" SortExpression="ksfs" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" SortExpression="yxmc" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" SortExpression="zymc" />
<asp:BoundColumn DataField="lqlb" HeaderText="录取类别" SortExpression="lqlb" />
<asp:BoundColumn DataField="jxj" HeaderText="奖学金" SortExpression="jxj" />
<asp:BoundColumn DataField="txdz" HeaderText="通讯地址" SortExpression="txdz" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandName="Edit" Text="复核" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
考生编号 <asp:TextBox ID="ExamNoBox" runat="server" />
开始编号 <asp:TextBox ID="StartCodeBox" runat="server" />
结束编号 <asp:TextBox ID="EndCodeBox" runat="server" />
通讯地址 <asp:CheckBox ID="MailAddressCheck" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
录取类别 <asp:DropDownList ID="AdmissionTypeDropDown" runat="server" />
开始日期 <igtxt:WebDateTimeEdit ID="ExamStartDate" runat="server" />
结束日期 <igtxt:WebDateTimeEdit ID="ExamEndDate" runat="server" />
已复核 <asp:RadioButton ID="ConfirmedRadio" runat="server" GroupName="fhzt" AutoPostBack="true" />
未复核 <asp:RadioButton ID="UnconfirmedRadio" runat="server" GroupName="fhzt" AutoPostBack="true" />
</form>
</body>
</html>
