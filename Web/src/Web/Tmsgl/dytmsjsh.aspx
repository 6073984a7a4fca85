<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Tmsgl.dytmsjsh" %>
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
<asp:BoundColumn DataField="sqbh1" ReadOnly="true" Visible="false" />
<asp:BoundColumn DataField="sqbh" HeaderText="申请编号" SortExpression="sqbh1" ReadOnly="true" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" ReadOnly="true" />
<asp:BoundColumn DataField="byyx" HeaderText="毕业院校" ReadOnly="true" SortExpression="byyx" />
<asp:BoundColumn DataField="cclb" HeaderText="层次类别" ReadOnly="true" SortExpression="cclb" />
<asp:BoundColumn DataField="byzy" HeaderText="毕业专业" ReadOnly="true" SortExpression="byzy" />
<asp:BoundColumn DataField="sqyx" HeaderText="申请院系" ReadOnly="true" SortExpression="sqyx" />
<asp:BoundColumn DataField="sqzy" HeaderText="申请专业" ReadOnly="true" SortExpression="sqzy" />
<asp:BoundColumn DataField="lqyx" HeaderText="录取院系" ReadOnly="true" SortExpression="lqyx" />
<asp:BoundColumn DataField="lqzy" HeaderText="录取专业" ReadOnly="true" SortExpression="lqzy" />
<asp:BoundColumn DataField="status" HeaderText="审核状态" ReadOnly="true" SortExpression="status" />
<asp:TemplateColumn HeaderText="接收函打印"><ItemTemplate><asp:Label ID="lbljsbj" runat="server" Visible="false" Text='<%# Eval("jshdybj") %>' /><asp:DropDownList ID="drpbj" runat="server"><asp:ListItem Value="0">未打印</asp:ListItem><asp:ListItem Value="1">已打印</asp:ListItem></asp:DropDownList></ItemTemplate><EditItemTemplate><asp:Label ID="lblsqbh" runat="server" Visible="false" Text='<%# Eval("sqbh1") %>' /><asp:Label ID="lbljsbj1" runat="server" Visible="false" Text='<%# Eval("jshdybj") %>' /><asp:DropDownList ID="drpbj_edit" runat="server"><asp:ListItem Value="0">未打印</asp:ListItem><asp:ListItem Value="1">已打印</asp:ListItem></asp:DropDownList></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdEdit" runat="server" CommandName="Edit" Text="修改" /></ItemTemplate><EditItemTemplate><asp:LinkButton ID="cmdUpdate" runat="server" CommandName="Update" Text="更新" /> <asp:LinkButton ID="cmdCancel" runat="server" CommandName="Cancel" Text="取消" /></EditItemTemplate></asp:TemplateColumn>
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
<webdiyer:AspNetPager ID="pager" runat="server" />
年度 <asp:DropDownList ID="drpnd" runat="server" />
<asp:RadioButton ID="rdo1" runat="server" />
<asp:RadioButton ID="rdo2" runat="server" />
推免生 <asp:CheckBox ID="chksftms" runat="server" />
考试方式 <asp:DropDownList ID="drpksfs" runat="server" />
申请编号或姓名 <asp:TextBox ID="txtksbh" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
打印内容 <asp:DropDownList ID="drpdyList" runat="server" AutoPostBack="true">
<asp:ListItem Value="1" Text="邮寄登记表" />
<asp:ListItem Value="2" Text="地址标签(每页8个)" />
<asp:ListItem Value="3" Text="地址标签(每页3个)" />
<asp:ListItem Value="4" Text="交接单" />
<asp:ListItem Value="5" Text="接收函" />
</asp:DropDownList>
<asp:LinkButton ID="Linkbutton2" runat="server" Text="打印" />
<asp:LinkButton ID="btnbjqb" runat="server" Text="标记全部" />
考生来源 <asp:DropDownList ID="drpksly" runat="server"><asp:ListItem Value="2">全部</asp:ListItem><asp:ListItem Value="1">本校</asp:ListItem><asp:ListItem Value="0">外校</asp:ListItem></asp:DropDownList>
出生日期 <igtxt:WebDateTimeEdit ID="txtcsrq" runat="server" />
</form>
</body>
</html>
