<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.VocationalAdmissionPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="ksbh" HeaderText="考生编号" />
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="ksfs" HeaderText="考试方式" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="lqlb" HeaderText="录取类别" />
<asp:BoundColumn DataField="jxj" HeaderText="奖学金" />
<asp:BoundColumn DataField="txdz" HeaderText="通讯地址" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandName="Edit" Text="复核" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
考生编号 <asp:TextBox ID="ExamNumberBox" runat="server" />
开始编号 <asp:TextBox ID="ExamStartNumberBox" runat="server" />
结束编号 <asp:TextBox ID="ExamEndNumberBox" runat="server" />
通讯地址 <asp:CheckBox ID="ShowAddressCheck" runat="server" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
录取类别 <asp:DropDownList ID="AdmissionTypeDropDown" runat="server" />
开始日期 <igtxt:WebDateTimeEdit ID="ExamStartDateBox" runat="server" />
结束日期 <igtxt:WebDateTimeEdit ID="ExamEndDateBox" runat="server" />
已复核 <asp:RadioButton ID="ReportedRadio" runat="server" GroupName="fhzt" AutoPostBack="true" />
未复核 <asp:RadioButton ID="UnreportedRadio" runat="server" GroupName="fhzt" AutoPostBack="true" />
</form>
</body>
</html>
