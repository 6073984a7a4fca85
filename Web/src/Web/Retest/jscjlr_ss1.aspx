<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.jscjlr_ss1" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="ksbh" HeaderText="考生编号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="ksfs" HeaderText="考试方式" />
<asp:BoundColumn DataField="cscj" HeaderText="初试成绩" />
<asp:TemplateColumn HeaderText="加试科目一"><ItemTemplate><asp:TextBox ID="txtjskm1" runat="server" Width="50" Text='<%# DataBinder.Eval(Container.DataItem,"jskm1") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="加试成绩一"><ItemTemplate><asp:TextBox ID="txtjscj1" runat="server" Width="50" Text='<%# DataBinder.Eval(Container.DataItem,"jscj1") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="加试科目二"><ItemTemplate><asp:TextBox ID="txtjskm2" runat="server" Width="50" Text='<%# DataBinder.Eval(Container.DataItem,"jskm2") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="加试成绩二"><ItemTemplate><asp:TextBox ID="txtjscj2" runat="server" Width="50" Text='<%# DataBinder.Eval(Container.DataItem,"jscj2") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="面试成绩"><ItemTemplate><asp:TextBox ID="txtmscj" runat="server" Width="50" Text='<%# DataBinder.Eval(Container.DataItem,"mscj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="fscj" HeaderText="复试成绩" />
<asp:BoundColumn DataField="zhcj" HeaderText="综合成绩" />
<asp:BoundColumn DataField="tjbj" HeaderText="提交" />
<asp:BoundColumn DataField="nd" HeaderText="年度" />
<asp:BoundColumn DataField="yxsm" HeaderText="院系码" />
<asp:BoundColumn DataField="bkzydm" HeaderText="专业码" />
<asp:BoundColumn DataField="ksfsm" HeaderText="考试方式码" />
</Columns>
</asp:DataGrid>
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:Label ID="lblNum" runat="server" />
院系 <asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="drpzy" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdAdd" runat="server" Text="保存" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
笔试总分 <asp:TextBox ID="txtbszf" runat="server" />
笔试系数 <asp:TextBox ID="txtbsxs" runat="server" />
面试总分 <asp:TextBox ID="txtmszf" runat="server" />
面试系数 <asp:TextBox ID="txtmsxs" runat="server" />
折算分数 <asp:TextBox ID="txtzsfs" runat="server" />
修改口语总分 <asp:TextBox ID="txtkyzff" runat="server" />
修改口语系数 <asp:TextBox ID="txtkyxss" runat="server" />
口语总分 <asp:TextBox ID="txtkyzf" runat="server" />
口语系数 <asp:TextBox ID="txtkyxs" runat="server" />
修改听力系数 <asp:TextBox ID="txttlxss" runat="server" />
修改备注 <asp:TextBox ID="txtbzz" runat="server" />
听力系数 <asp:TextBox ID="txttlxs" runat="server" />
备注 <asp:TextBox ID="txtbz" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
听力总分 <asp:TextBox ID="txttlzf" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:LinkButton ID="btntj" runat="server" Text="提交" />
<asp:RadioButton ID="rdbtjks" runat="server" GroupName="ly" Text="调剂考生" />
<asp:RadioButton ID="rdbyzy" runat="server" GroupName="ly" Text="一志愿" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
年度 <asp:DropDownList ID="drpnd" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
