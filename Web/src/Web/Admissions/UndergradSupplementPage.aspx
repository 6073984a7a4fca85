<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.UndergradSupplementPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="Ibselect" runat="server" AlternateText="查询" />
未补录 <asp:RadioButton ID="UnsupplementedRadio" runat="server" GroupName="blzt" AutoPostBack="true" />
已补录 <asp:RadioButton ID="SupplementedRadio" runat="server" GroupName="blzt" AutoPostBack="true" />
<asp:Label ID="TotalCountLabel" runat="server" />
<asp:LinkButton ID="cmdsave" runat="server" Text="保存" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="ksbh" /><asp:BoundColumn DataField="xm" /><asp:BoundColumn DataField="yxsm" /><asp:BoundColumn DataField="zymc" /><asp:BoundColumn DataField="xsmc" /><asp:BoundColumn DataField="ksly" /><asp:BoundColumn DataField="lqlb" /><asp:BoundColumn DataField="blzgnx" /><asp:TemplateColumn><ItemTemplate>保留资格年限 <asp:DropDownList ID="drpblzgnx" runat="server" /></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:Label ID="ExamNumberLabel" runat="server" />
考试方式 <asp:DropDownList ID="ExamTypeDropDown" runat="server" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
考生编号 <asp:TextBox ID="ExamNumberTextBox" runat="server" />
</form>
</body>
</html>
