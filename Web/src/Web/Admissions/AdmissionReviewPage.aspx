<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.AdmissionReviewPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
<asp:HyperLink ID="lnkExit" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
<input type="image" id="Image1" runat="server" alt="审核" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" PageSize="10">
<PagerStyle Visible="false" />
<Columns>
<asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="ksbh" HeaderText="考生编号" SortExpression="ksbh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="yxsm" HeaderText="录取院系" SortExpression="yxsm" />
<asp:BoundColumn DataField="bkyxsm" HeaderText="报考院系" SortExpression="bkyxsm" />
<asp:BoundColumn DataField="bkzymc" HeaderText="报考专业" SortExpression="bkzymc" />
<asp:BoundColumn DataField="lqzymc" HeaderText="录取专业" SortExpression="lqzymc" />
<asp:BoundColumn DataField="bklb" HeaderText="报考类别" SortExpression="bklb" />
<asp:BoundColumn DataField="lqlb" HeaderText="录取类别" SortExpression="lqlb" />
<asp:BoundColumn DataField="bkds" HeaderText="报考导师" SortExpression="bkds" />
<asp:BoundColumn DataField="lqds" HeaderText="录取导师" SortExpression="lqds" />
<asp:BoundColumn DataField="cscj" HeaderText="初试成绩" SortExpression="cscj" />
<asp:BoundColumn DataField="fscj" HeaderText="复试成绩" SortExpression="fscj" />
<asp:BoundColumn DataField="lqlbm" Visible="false" />
<asp:TemplateColumn HeaderText="录取类别"><ItemTemplate><asp:DropDownList ID="drplqlb" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="录取"><ItemTemplate><%# GetSflq(Eval("lqbj").ToString()) %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:RadioButton ID="UnadmittedRadio" runat="server" AutoPostBack="true" GroupName="lqzt" Text="未审核" />
<asp:RadioButton ID="AdmittedRadio" runat="server" AutoPostBack="true" GroupName="lqzt" Text="已审核" />
<asp:Label ID="lblcolor" runat="server" />
考试方式 <asp:DropDownList ID="ExamTypeDropDown" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
<webdiyer:AspNetPager ID="pager" runat="server" />
</form>
</body>
</html>
