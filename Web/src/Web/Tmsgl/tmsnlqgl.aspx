<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.AdmittedCandidatesPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" PageSize="15">
<PagerStyle Visible="false" />
<Columns>
<asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="id" ReadOnly="true" Visible="false" />
<asp:BoundColumn DataField="sqbh" HeaderText="申请编号" SortExpression="sqbh1" ReadOnly="true" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" ReadOnly="true" />
<asp:BoundColumn DataField="mszy" HeaderText="面试专业" ReadOnly="true" SortExpression="mszy" />
<asp:BoundColumn DataField="byzy" HeaderText="毕业专业" ReadOnly="true" SortExpression="byzy" />
<asp:BoundColumn DataField="byyx" HeaderText="毕业学校" ReadOnly="true" SortExpression="byyx" />
<asp:BoundColumn DataField="jccscj" HeaderText="基础成绩" ReadOnly="true" SortExpression="jccscj" />
<asp:BoundColumn DataField="bkzhcj" HeaderText="本科综合成绩" ReadOnly="true" SortExpression="bkzhcj" />
<asp:BoundColumn DataField="fscj" HeaderText="复试成绩" ReadOnly="true" SortExpression="fscj" />
<asp:BoundColumn DataField="zcj" HeaderText="总成绩" SortExpression="zcj" ReadOnly="true" />
<asp:TemplateColumn HeaderText="审核状态"><ItemTemplate><asp:Label ID="lblsqshzt" runat="server" Visible="false" Text='<%# Eval("sqshzt") %>' /><%# Eval("status") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="录取状态"><ItemTemplate><asp:Label ID="lbllqbj" runat="server" Visible="false" Text='<%# Eval("lqbj") %>' /><asp:DropDownList ID="drplqfs" runat="server" AutoPostBack="true" OnSelectedIndexChanged="drplqfs_SelectedIndexChanged"><asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem Value="1">拟录取</asp:ListItem><asp:ListItem Value="0">不录取</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="录取专业"><ItemTemplate><asp:Label ID="lbllqzy" runat="server" Visible="false" Text='<%# Eval("lqzydm") %>' /><asp:DropDownList ID="drplqzy" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="导师"><ItemTemplate><asp:Label ID="lblds" runat="server" Visible="false" Text='<%# Eval("dsbh") %>' /><asp:DropDownList ID="drpds" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="btnSave" runat="server" CommandName="Update" Text="保存" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<input type="image" id="Image3" runat="server" alt="查询" />
院系 <asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="drpzy" runat="server" AutoPostBack="true" />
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
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
年度 <asp:DropDownList ID="drpnd" runat="server" />
<asp:RadioButton ID="rdo1" runat="server" />
<asp:RadioButton ID="rdo2" runat="server" />
推免生 <asp:CheckBox ID="chksftms" runat="server" />
考试方式 <asp:DropDownList ID="drpksfs" runat="server" />
申请编号或姓名 <asp:TextBox ID="txtksbh" runat="server" />
<asp:LinkButton ID="cmdPint" runat="server" Text="打印" />
<asp:RadioButton ID="rdowcl" runat="server" AutoPostBack="true" GroupName="lqzt" Text="未处理" Checked="true" />
<asp:RadioButton ID="rdoblq" runat="server" AutoPostBack="true" GroupName="lqzt" Text="不录取" />
<asp:RadioButton ID="rdonlq" runat="server" AutoPostBack="true" GroupName="lqzt" Text="拟录取" />
<asp:LinkButton ID="cmdPint1" runat="server" Text="打印录取审核表" />
<asp:DataGrid ID="dgExcel" runat="server" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
考生来源 <asp:DropDownList ID="drpksly" runat="server"><asp:ListItem Value="2">全部</asp:ListItem><asp:ListItem Value="1">本校</asp:ListItem><asp:ListItem Value="0">外校</asp:ListItem></asp:DropDownList>
出生日期 <igtxt:WebDateTimeEdit ID="txtcsrq" runat="server" />
</form>
</body>
</html>
