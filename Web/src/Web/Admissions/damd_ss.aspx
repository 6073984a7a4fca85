<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.damdsc_ss" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" />
考试方式 <asp:DropDownList ID="ExamTypeDropDown" runat="server" />
考生编号 <asp:TextBox ID="ExamineeIdTextBox" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" PageSize="15">
<Columns>
<asp:BoundColumn DataField="ksbh" HeaderText="考生编号" SortExpression="ksbh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" SortExpression="xsmc" />
<asp:BoundColumn DataField="lqzy" HeaderText="录取专业" SortExpression="lqzy" />
<asp:BoundColumn DataField="ksfs" HeaderText="考试方式" SortExpression="ksfs" />
<asp:BoundColumn DataField="lqlb" HeaderText="录取类别" SortExpression="lqlb" />
<asp:BoundColumn DataField="ddqk" HeaderText="调档情况" SortExpression="ddqk" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdEdit" runat="server" CommandName="Edit" Text="不需调档" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdUpdate" runat="server" CommandName="Update" Text="确定调档" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager ID="pager" runat="server" />
调档年度 <asp:DropDownList ID="DispatchYearDropDown" runat="server" AutoPostBack="true" />
录取类别 <asp:DropDownList ID="EnrollCategoryDropDown" runat="server" />
确定调档 <asp:RadioButton ID="ConfirmedRadio" runat="server" GroupName="ddzt" AutoPostBack="true" />
不需调档 <asp:RadioButton ID="UnconfirmedRadio" runat="server" GroupName="ddzt" AutoPostBack="true" />
调档录取类别 <asp:CheckBoxList ID="EnrollCategoryList" runat="server" />
<input type="image" id="Image1" runat="server" alt="生成调档名单" />
<asp:Button ID="Button1" runat="server" Text="追加" />
<input type="image" id="Image3" runat="server" alt="查询" />
</form>
</body>
</html>
