<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.ApplicationReviewPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" PageSize="15">
<PagerStyle Visible="false" />
<Columns>
<asp:BoundColumn DataField="id" ReadOnly="true" Visible="false" />
<asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="sqbh1"><HeaderTemplate><asp:LinkButton ID="SortBysqbh" runat="server" CommandName="Sort" CommandArgument="sqbh1" Text="申请编号" /></HeaderTemplate><ItemTemplate><%# Eval("sqbh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="xm"><HeaderTemplate><asp:LinkButton ID="SortByxm" runat="server" CommandName="Sort" CommandArgument="xm" Text="姓名" /></HeaderTemplate><ItemTemplate><%# Eval("xm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="byyx"><HeaderTemplate><asp:LinkButton ID="SortBybyyx" runat="server" CommandName="Sort" CommandArgument="byyx" Text="毕业院校" /></HeaderTemplate><ItemTemplate><%# Eval("byyx") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="cclb"><HeaderTemplate><asp:LinkButton ID="SortBycclb" runat="server" CommandName="Sort" CommandArgument="cclb" Text="层次类别" /></HeaderTemplate><ItemTemplate><%# Eval("cclb") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="byzy"><HeaderTemplate><asp:LinkButton ID="SortBybyzy" runat="server" CommandName="Sort" CommandArgument="byzy" Text="毕业专业" /></HeaderTemplate><ItemTemplate><%# Eval("byzy") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="status"><HeaderTemplate><asp:LinkButton ID="SortBystatus" runat="server" CommandName="Sort" CommandArgument="status" Text="审核状态" /></HeaderTemplate><ItemTemplate><%# Eval("status") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="pm"><HeaderTemplate><asp:LinkButton ID="SortBypm" runat="server" CommandName="Sort" CommandArgument="pm" Text="专业排名" /></HeaderTemplate><ItemTemplate><%# Eval("pm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="sqyx"><HeaderTemplate><asp:LinkButton ID="SortBysqyx" runat="server" CommandName="Sort" CommandArgument="sqyx" Text="申请院系" /></HeaderTemplate><ItemTemplate><%# Eval("sqyx") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="sqzy"><HeaderTemplate><asp:LinkButton ID="SortBysqzy" runat="server" CommandName="Sort" CommandArgument="sqzy" Text="申请专业" /></HeaderTemplate><ItemTemplate><%# Eval("sqzy") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="院系审核"><ItemTemplate><asp:Label ID="lblshzt" runat="server" Visible="false" Text='<%# Eval("shzt") %>' /><asp:DropDownList ID="drpshzt" runat="server" AutoPostBack="true" OnSelectedIndexChanged="drpshzt_SelectedIndexChanged"><asp:ListItem Value="">--请选择--</asp:ListItem><asp:ListItem Value="1">拟面试</asp:ListItem><asp:ListItem Value="0">不合格</asp:ListItem></asp:DropDownList></ItemTemplate><EditItemTemplate><asp:Label ID="lblshzt1" runat="server" Visible="false" Text='<%# Eval("shzt") %>' /><asp:DropDownList ID="drpshzt1" runat="server"><asp:ListItem Value="">--请选择--</asp:ListItem><asp:ListItem Value="1">拟面试</asp:ListItem><asp:ListItem Value="0">不合格</asp:ListItem></asp:DropDownList></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="面试专业"><ItemTemplate><asp:Label ID="lblmszy" runat="server" Visible="false" Text='<%# Eval("mszy") %>' /><asp:DropDownList ID="drpnmszy" runat="server" /></ItemTemplate><EditItemTemplate><asp:Label ID="lblmszy1" runat="server" Visible="false" Text='<%# Eval("mszy") %>' /><asp:DropDownList ID="drpnmszy1" runat="server" /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdSave" runat="server" CommandName="Delete" Text="确定" /> <asp:LinkButton ID="cmdEdit" runat="server" CommandName="Edit" Text="修改" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="Linkbutton1" runat="server" CommandName="Update" Text="撤消" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="sqbh1" ReadOnly="true" Visible="false" />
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
<asp:RadioButton ID="rdows" runat="server" AutoPostBack="true" GroupName="shzt" Text="未审核" Checked="true" />
<asp:RadioButton ID="rdoys" runat="server" AutoPostBack="true" GroupName="shzt" Text="已审核" />
申请编号或姓名 <asp:TextBox ID="txtksbh" runat="server" />
<asp:LinkButton ID="lnkToExcel" runat="server" Text="导出" />
<asp:DataGrid ID="dgExcel" runat="server" />
考生来源 <asp:DropDownList ID="drpksly" runat="server"><asp:ListItem Value="2">全部</asp:ListItem><asp:ListItem Value="1">本校</asp:ListItem><asp:ListItem Value="0">外校</asp:ListItem></asp:DropDownList>
出生日期 <igtxt:WebDateTimeEdit ID="txtcsrq" runat="server" />
</form>
</body>
</html>
