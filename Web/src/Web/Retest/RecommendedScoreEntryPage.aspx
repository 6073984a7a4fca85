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
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdAdd" runat="server" Text="保存" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
推免总数 <asp:TextBox ID="RecommendedTotalBox" runat="server" />
推免人数 <asp:TextBox ID="RecommendedCountBox" runat="server" />
面试总数 <asp:TextBox ID="InterviewTotalBox" runat="server" />
面试人数 <asp:TextBox ID="InterviewCountBox" runat="server" />
录取分数 <asp:TextBox ID="AdmissionScoreBox" runat="server" />
研究生最终总数 <asp:TextBox ID="PostgradTotalFinalBox" runat="server" />
研究生上线人数 <asp:TextBox ID="PostgradCutoffCountBox" runat="server" />
研究生总数 <asp:TextBox ID="PostgradTotalBox" runat="server" />
研究生分数线 <asp:TextBox ID="PostgradCutoffBox" runat="server" />
上线总人数 <asp:TextBox ID="TotalCutoffCountBox" runat="server" />
附加备注 <asp:TextBox ID="RemarkExtraBox" runat="server" />
总分线 <asp:TextBox ID="TotalCutoffBox" runat="server" />
备注 <asp:TextBox ID="RemarkBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
总分 <asp:TextBox ID="TotalScoreBox" runat="server" />
预览院系 <asp:DropDownList ID="PreviewCollegeDropDown" runat="server" />
预览专业 <asp:DropDownList ID="PreviewMajorDropDown" runat="server" />
<asp:DataGrid ID="dgData11" runat="server" />
第二院系 <asp:DropDownList ID="SecondCollegeDropDown" runat="server" />
第二专业 <asp:DropDownList ID="SecondMajorDropDown" runat="server" />
<asp:HyperLink ID="lnkExit1" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
</form>
</body>
</html>
