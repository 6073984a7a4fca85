<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.AdmissionReviewPage2" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
院系 <asp:DropDownList ID="CollegeList" runat="server" AutoPostBack="true" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:RadioButton ID="rdoys" runat="server" AutoPostBack="true" GroupName="shzt" Text="已审核" />
<asp:ImageButton ID="Ibselect" runat="server" AlternateText="查询" />
<asp:RadioButton ID="Rdows" runat="server" AutoPostBack="true" GroupName="shzt" Text="未审核" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" PageSize="100">
<PagerStyle Visible="false" />
<Columns>
<asp:BoundColumn DataField="nd" HeaderText="年度" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="ksbh" HeaderText="考生编号" SortExpression="ksbh" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="bkzy" HeaderText="报考专业" />
<asp:BoundColumn DataField="bklb" HeaderText="报考类别" />
<asp:BoundColumn DataField="ksfs" HeaderText="考试方式" />
<asp:BoundColumn DataField="ksfsm" Visible="false" />
<asp:BoundColumn DataField="bkzydm" Visible="false" />
<asp:BoundColumn DataField="bklbm" Visible="false" />
<asp:BoundColumn DataField="lqlb" HeaderText="拟录取类别" />
<asp:TemplateColumn HeaderText="录取类别"><ItemTemplate><asp:Label ID="lbllqlb" runat="server" Visible="false" Text='<%# Eval("lqlbm") %>' /><asp:DropDownList ID="drplqlb" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="zxjh" Visible="false" />
<asp:TemplateColumn HeaderText="录取专业"><ItemTemplate><asp:Label ID="lbllqzy" runat="server" Visible="false" Text='<%# Eval("zydm") %>' /><asp:DropDownList ID="drplqzy" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
考试方式 <asp:DropDownList ID="ExamTypeList" runat="server" AutoPostBack="true" />
<asp:Button ID="ReviewButton" runat="server" Text="审核" />
<asp:Button ID="Button1" runat="server" Text="审核统计" />
考生编号 <asp:TextBox ID="ExamNumberBox" runat="server" />
年度 <asp:DropDownList ID="YearList" runat="server" AutoPostBack="true" />
<webdiyer:AspNetPager ID="pager" runat="server" />
</form>
</body>
</html>
