<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Enrollment.RegistrationManagePage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowSorting="true" DataKeyField="sqbh1">
<Columns>
<asp:TemplateColumn SortExpression="sqbh1"><HeaderTemplate><asp:LinkButton ID="SortBysqbh" runat="server" CommandName="Sort" CommandArgument="sqbh1" Text="申请编号" /></HeaderTemplate><ItemTemplate><%# Eval("sqbh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="xm"><HeaderTemplate><asp:LinkButton ID="SortByxm" runat="server" CommandName="Sort" CommandArgument="xm" Text="姓名" /></HeaderTemplate><ItemTemplate><%# Eval("xm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="xb"><HeaderTemplate><asp:LinkButton ID="SortByxb" runat="server" CommandName="Sort" CommandArgument="xb" Text="性别" /></HeaderTemplate><ItemTemplate><%# Eval("xb") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="ksly"><HeaderTemplate><asp:LinkButton ID="SortByksly" runat="server" CommandName="Sort" CommandArgument="ksly" Text="考生来源" /></HeaderTemplate><ItemTemplate><%# Eval("ksly") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="bkyx"><HeaderTemplate><asp:LinkButton ID="SortBybkyx" runat="server" CommandName="Sort" CommandArgument="bkyx" Text="报考院系" /></HeaderTemplate><ItemTemplate><%# Eval("bkyx") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="bkzy"><HeaderTemplate><asp:LinkButton ID="SortBybkzy" runat="server" CommandName="Sort" CommandArgument="bkzy" Text="报考专业" /></HeaderTemplate><ItemTemplate><%# Eval("bkzy") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="bklb"><HeaderTemplate><asp:LinkButton ID="SortBybklb" runat="server" CommandName="Sort" CommandArgument="bklb" Text="报考类别" /></HeaderTemplate><ItemTemplate><%# Eval("bklb") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="ds"><HeaderTemplate><asp:LinkButton ID="SortByds" runat="server" CommandName="Sort" CommandArgument="ds" Text="导师" /></HeaderTemplate><ItemTemplate><%# Eval("ds") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn SortExpression="ksfs"><HeaderTemplate><asp:LinkButton ID="SortByksfs" runat="server" CommandName="Sort" CommandArgument="ksfs" Text="考试方式" /></HeaderTemplate><ItemTemplate><%# Eval("ksfs") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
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
<asp:RadioButton ID="rdo1" runat="server" />
<asp:RadioButton ID="rdo2" runat="server" />
是否推免生 <asp:CheckBox ID="chksftms" runat="server" />
考试方式 <asp:DropDownList ID="drpksfs" runat="server" />
<asp:RadioButton ID="Radiobutton1" runat="server" />
<asp:RadioButton ID="Radiobutton2" runat="server" />
<asp:RadioButton ID="Radiobutton3" runat="server" />
出生日期 <igtxt:WebDateTimeEdit ID="txtcsrq" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
姓名或申请编号 <asp:TextBox ID="txtbmhxm" runat="server" />
专业 <asp:DropDownList ID="drpzy" runat="server" />
院系 <asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
</form>
</body>
</html>
