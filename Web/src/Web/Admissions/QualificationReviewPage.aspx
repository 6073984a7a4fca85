<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.QualificationReviewPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:ImageButton ID="Ibselect" runat="server" AlternateText="查询" />
<asp:Label ID="ResultCountLabel" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" PageSize="10">
<Columns>
<asp:BoundColumn DataField="ksbh" HeaderText="考生编号" SortExpression="ksbh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" SortExpression="xsmc" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" SortExpression="zymc" />
<asp:BoundColumn DataField="lqlb" HeaderText="录取类别" SortExpression="lqlb" />
<asp:BoundColumn DataField="blzgnx" HeaderText="保留资格年限" SortExpression="blzgnx" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdEdit" runat="server" CommandName="Edit" Text="通过" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdUpdate" runat="server" CommandName="Update" Text="退回" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:Label ID="ExamineeNumberLabel" runat="server" />
考试方式 <asp:DropDownList ID="ExamTypeDropDown" runat="server" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="DepartmentDropDown" runat="server" AutoPostBack="true" />
未复核 <asp:RadioButton ID="NotRecheckedRadio" runat="server" GroupName="fhzt" AutoPostBack="true" />
复核通过 <asp:RadioButton ID="RecheckedRadio" runat="server" GroupName="fhzt" AutoPostBack="true" />
已退回 <asp:RadioButton ID="rdoysh" runat="server" GroupName="fhzt" AutoPostBack="true" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
转入年度 <asp:DropDownList ID="TargetYearDropDown" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="导入" />
数据文件 <input type="file" id="upFile" runat="server" />
考生编号 <asp:TextBox ID="ExamineeNumberTextBox" runat="server" />
</form>
</body>
</html>
