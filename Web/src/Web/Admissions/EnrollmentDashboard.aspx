<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.EnrollmentDashboard" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" PageSize="15">
<PagerStyle Visible="false" />
<Columns>
<asp:BoundColumn DataField="xh" SortExpression="xh" ReadOnly="true" />
<asp:BoundColumn DataField="ksbh" SortExpression="ksbh" ReadOnly="true" />
<asp:BoundColumn DataField="xm" SortExpression="xm" ReadOnly="true" />
<asp:BoundColumn DataField="xsmc" SortExpression="xsmc" ReadOnly="true" />
<asp:BoundColumn DataField="kslym" SortExpression="kslym" ReadOnly="true" />
<asp:BoundColumn DataField="bkzy" SortExpression="bkzy" ReadOnly="true" />
<asp:BoundColumn DataField="ksfs" SortExpression="ksfs" ReadOnly="true" />
<asp:BoundColumn DataField="lqlb" SortExpression="lqlb" ReadOnly="true" />
<asp:BoundColumn DataField="xxgzdw" SortExpression="xxgzdw" ReadOnly="true" />
<asp:BoundColumn DataField="sfyjs" SortExpression="sfyjs" ReadOnly="true" />
<asp:BoundColumn DataField="xddf" SortExpression="xddf" ReadOnly="true" />
<asp:BoundColumn DataField="dadf" SortExpression="dadf" ReadOnly="true" />
<asp:BoundColumn DataField="zsbfhf" SortExpression="zsbfhf" ReadOnly="true" />
<asp:TemplateColumn><ItemTemplate><asp:Label ID="lblzsjg" runat="server" Visible="false" Text='<%# Eval("zsjg") %>' />政审结果 <asp:DropDownList ID="drpzsjg" runat="server"><asp:ListItem Value="1">合格</asp:ListItem><asp:ListItem Value="2">不合格</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:Label ID="lblzsb" runat="server" Visible="false" Text='<%# Eval("zsbbj") %>' />政审表 <asp:RadioButtonList ID="rdozsb" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:Label ID="lblda" runat="server" Visible="false" Text='<%# Eval("dabj") %>' />档案 <asp:RadioButtonList ID="rdoda" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
笔试总分 <asp:TextBox ID="SupplementFeeText" runat="server" />
笔试系数 <asp:TextBox ID="SupplementCountText" runat="server" />
面试总分 <asp:TextBox ID="InterviewFeeText" runat="server" />
面试系数 <asp:TextBox ID="InterviewCountText" runat="server" />
折算分数 <asp:TextBox ID="EnrollmentMethodText" runat="server" />
修改口语总分 <asp:TextBox ID="ReserveFeeText" runat="server" />
修改口语系数 <asp:TextBox ID="ReserveCountText" runat="server" />
口语总分 <asp:TextBox ID="ReserveFeeTotalText" runat="server" />
口语系数 <asp:TextBox ID="ReserveCountTotalText" runat="server" />
修改听力系数 <asp:TextBox ID="TotalCountText" runat="server" />
修改备注 <asp:TextBox ID="SupplementRemarkText" runat="server" />
听力系数 <asp:TextBox ID="TotalQuantityText" runat="server" />
备注 <asp:TextBox ID="RemarkText" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
听力总分 <asp:TextBox ID="TotalFeeText" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
年度 <asp:DropDownList ID="YearDropDown" runat="server" AutoPostBack="true" />
推免生 <asp:CheckBox ID="IsInterviewCheckBox" runat="server" />
<asp:LinkButton ID="cmdPint" runat="server" Text="打印" />
考试方式 <asp:DropDownList ID="ExamMethodDropDown" runat="server" />
<asp:LinkButton ID="SubmitReviewButton" runat="server" Text="提交" />
<asp:LinkButton ID="cmdAdd" runat="server" Text="保存" />
录取类别 <asp:DropDownList ID="AdmissionTypeDropDown" runat="server" AutoPostBack="true"><asp:ListItem Value="0">全部</asp:ListItem><asp:ListItem Value="1">非定向(推免)</asp:ListItem><asp:ListItem Value="2">非定向(统考)</asp:ListItem><asp:ListItem Value="3">定向委培</asp:ListItem></asp:DropDownList>
<input type="image" id="Image3" runat="server" alt="查询" />
政审合格 <asp:RadioButton ID="QualifiedRadio" runat="server" AutoPostBack="true" GroupName="zsjg" />
政审不合格 <asp:RadioButton ID="UnqualifiedRadio" runat="server" AutoPostBack="true" GroupName="zsjg" />
考生编号 <asp:TextBox ID="ExamNumberText" runat="server" />
</form>
</body>
</html>
