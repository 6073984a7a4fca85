<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.RecommendedScoreEntryPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="ksbh" HeaderText="考生编号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:TemplateColumn HeaderText="加试科目一"><ItemTemplate><asp:TextBox ID="txtkm1mc" runat="server" Width="50" Text='<%# DataBinder.Eval(Container.DataItem,"jskm1") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="加试成绩一"><ItemTemplate><asp:TextBox ID="txtjscj1" runat="server" Width="50" Text='<%# DataBinder.Eval(Container.DataItem,"jscj1") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="加试科目二"><ItemTemplate><asp:TextBox ID="txtkm2mc" runat="server" Width="50" Text='<%# DataBinder.Eval(Container.DataItem,"jskm2") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="加试成绩二"><ItemTemplate><asp:TextBox ID="txtjscj2" runat="server" Width="50" Text='<%# DataBinder.Eval(Container.DataItem,"jscj2") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="政治理论"><ItemTemplate><asp:TextBox ID="txtzzllcj" runat="server" Width="50" Text='<%# DataBinder.Eval(Container.DataItem,"zzllcj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="备注"><ItemTemplate><asp:TextBox ID="txtbz" runat="server" Width="50" Text='<%# DataBinder.Eval(Container.DataItem,"bz") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="tjbj" HeaderText="提交" />
</Columns>
</asp:DataGrid>
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:Label ID="lblNum" runat="server" />
<asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdAdd" runat="server" Text="保存" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
<asp:TextBox ID="RecommendedTotalBox" runat="server" />
<asp:TextBox ID="RecommendedCountBox" runat="server" />
<asp:TextBox ID="InterviewTotalBox" runat="server" />
<asp:TextBox ID="InterviewCountBox" runat="server" />
<asp:TextBox ID="AdmissionScoreBox" runat="server" />
<asp:TextBox ID="PostgradTotalFinalBox" runat="server" />
<asp:TextBox ID="PostgradCutoffCountBox" runat="server" />
<asp:TextBox ID="PostgradTotalBox" runat="server" />
<asp:TextBox ID="PostgradCutoffBox" runat="server" />
<asp:TextBox ID="TotalCutoffCountBox" runat="server" />
<asp:TextBox ID="RemarkExtraBox" runat="server" />
<asp:TextBox ID="TotalCutoffBox" runat="server" />
<asp:TextBox ID="RemarkBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
<asp:TextBox ID="TotalScoreBox" runat="server" />
<asp:DropDownList ID="PreviewCollegeDropDown" runat="server" />
<asp:DropDownList ID="PreviewMajorDropDown" runat="server" />
<asp:DataGrid ID="dgData11" runat="server" />
<asp:DropDownList ID="SecondCollegeDropDown" runat="server" />
<asp:DropDownList ID="SecondMajorDropDown" runat="server" />
<asp:HyperLink ID="lnkExit1" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
</form>
</body>
</html>
