<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.ReprintTicketPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblNum" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" DataKeyField="bmh"><PagerStyle Visible="false" /><Columns><asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="bmh" HeaderText="报名号" /><asp:BoundColumn DataField="xm" HeaderText="姓名" /><asp:BoundColumn DataField="xb" HeaderText="性别" /><asp:BoundColumn DataField="zjhm" HeaderText="证件号码" /><asp:BoundColumn DataField="ksbh" HeaderText="考生编号" /><asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="Linkbutton2" runat="server" CommandName="Update" Text="删除" /></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<asp:HyperLink ID="lnkExit" runat="server" />
准考证号 <asp:TextBox ID="TicketNoTextBox" runat="server" />
<input type="image" id="Image2" runat="server" alt="查询" />
<asp:Button ID="btnDel1" runat="server" Text="删除" />
<asp:Button ID="btnDelXs1" runat="server" Text="删除学生" />
院系 <asp:DropDownList ID="CollegeList" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorList" runat="server" />
年度 <asp:DropDownList ID="YearList" runat="server" AutoPostBack="true" />
推免生 <asp:RadioButton ID="rdotms" runat="server" GroupName="kslb" AutoPostBack="true" />
统考生 <asp:RadioButton ID="RegularExamRadio" runat="server" GroupName="kslb" AutoPostBack="true" />
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="NumberLabel" runat="server" />
编号规则一 <asp:RadioButton ID="NumberingOneRadio" runat="server" GroupName="bmgz" />
编号规则二 <asp:RadioButton ID="NumberingTwoRadio" runat="server" GroupName="bmgz" />
<asp:Label ID="Label3" runat="server" />
<asp:Label ID="Label2" runat="server" />
全部 <asp:RadioButton ID="AllRadio" runat="server" GroupName="lb" />
未编号 <asp:RadioButton ID="rdowp" runat="server" GroupName="lb" />
按院系专业姓名排序 <asp:RadioButton ID="SortOption1Radio" runat="server" GroupName="pxfs" />
按院系专业报名点姓名排序 <asp:RadioButton ID="SortOption2Radio" runat="server" GroupName="pxfs" />
按报名点院系专业姓名排序 <asp:RadioButton ID="SortOption3Radio" runat="server" GroupName="pxfs" />
<input type="image" id="ReprintButton" runat="server" alt="重新编排" />
<webdiyer:AspNetPager ID="pager" runat="server" />
</form>
</body>
</html>
