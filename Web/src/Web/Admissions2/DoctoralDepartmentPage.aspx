<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.DoctoralDepartmentPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
院系 <asp:DropDownList ID="DepartmentList" runat="server" AutoPostBack="true" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="15">
<PagerStyle Visible="false" />
<Columns>
<asp:TemplateColumn HeaderText="专业代码"><ItemTemplate><asp:Label ID="lblyxsh" runat="server" Visible="false" Text='<%# Eval("yxsh") %>' /><asp:Label ID="lblzydm" runat="server" Text='<%# Eval("zydm") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="zymc" HeaderText="专业名称" />
<asp:TemplateColumn HeaderText="拟招人数"><ItemTemplate><asp:TextBox ID="txtjzgbrs" runat="server" AutoPostBack="true" OnTextChanged="txtjzgbrs_TextChanged" Text='<%# Eval("jzgbrs") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="委培经费"><ItemTemplate><asp:TextBox ID="txtwpjf" runat="server" Text='<%# Eval("wpjf") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="自筹经费"><ItemTemplate><asp:TextBox ID="txtzcjf" runat="server" Text='<%# Eval("zcjf") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager ID="pager" runat="server" />
招生负责人 <asp:TextBox ID="EnrollmentLeaderBox" runat="server" />
拟招生总人数 <asp:TextBox ID="AnnualEnrollmentBox" runat="server" />
研究生秘书 <asp:TextBox ID="PlanNoteBox" runat="server" />
联系方式 <asp:TextBox ID="ContactMethodBox" runat="server" />
<input type="image" id="btnexit" runat="server" alt="退出" />
<input type="image" id="btsave" runat="server" alt="保存" />
下达计划人数 <asp:TextBox ID="NewPlanCountBox" runat="server" />
拟招人数 <asp:TextBox ID="TutorCountBox" runat="server" />
邮政编码 <asp:TextBox ID="PostalCodeBox" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="PostalCodeBox" ErrorMessage="请正确输入邮政编码!" ValidationExpression="\d{6}" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
拟招计划内人数 <asp:TextBox ID="GraduateCountBox" runat="server" />
邮寄地址 <asp:TextBox ID="AddressBox" runat="server" />
备注 <asp:TextBox ID="RemarkBox" runat="server" />
拟复试人数 <asp:TextBox ID="YearlyApplicantBox" runat="server" />
<asp:TextBox ID="TextBox1" style="display:none" runat="server" />
<asp:Label ID="lblSum" runat="server" />
<asp:LinkButton ID="cmdPint" runat="server" Text="打印" />
<input type="image" id="Image2" runat="server" alt="查询" />
</form>
</body>
</html>
