<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.nlqgl_bs" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lbljlzs" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" PageSize="8">
<PagerStyle Visible="false" />
<Columns>
<asp:TemplateColumn HeaderText="考生编号" SortExpression="ksbh"><ItemTemplate><asp:Label ID="lblksbh" runat="server" Text='<%# Eval("ksbh") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="bkyxsm" HeaderText="院系" SortExpression="bkyxsm" />
<asp:BoundColumn DataField="bkzymc" HeaderText="报考专业" SortExpression="bkzymc" />
<asp:BoundColumn DataField="bklb" HeaderText="报考类别" SortExpression="bklb" />
<asp:BoundColumn DataField="bkbdxm" HeaderText="报考导师" SortExpression="bkbdxm" />
<asp:BoundColumn DataField="fscj" HeaderText="复试成绩" SortExpression="fscj" />
<asp:TemplateColumn HeaderText="录取"><ItemTemplate><asp:Label ID="lbllqfs" runat="server" Visible="false" Text='<%# Eval("lqfs") %>' /><asp:DropDownList ID="drplqfs" runat="server" AutoPostBack="true" OnSelectedIndexChanged="drplqfs_SelectedIndexChanged"><asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem Value="1">录取</asp:ListItem><asp:ListItem Value="2">不录取</asp:ListItem></asp:DropDownList></ItemTemplate><EditItemTemplate><asp:Label ID="lbllqfs1" runat="server" Visible="false" Text='<%# Eval("lqfs") %>' /><asp:DropDownList ID="drplqfs1" runat="server"><asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem Value="1">录取</asp:ListItem><asp:ListItem Value="2">不录取</asp:ListItem></asp:DropDownList></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="录取类别"><ItemTemplate><asp:Label ID="lbllqlb" runat="server" Visible="false" Text='<%# Eval("lqlbm") %>' /><asp:DropDownList ID="drplqlb" runat="server" AutoPostBack="true" OnSelectedIndexChanged="drplqlb_SelectedIndexChanged" /></ItemTemplate><EditItemTemplate><asp:Label ID="lbllqlb1" runat="server" Visible="false" Text='<%# Eval("lqlbm") %>' /><asp:DropDownList ID="drplqlb1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="drplqlb1_SelectedIndexChanged" /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="录取专业"><ItemTemplate><asp:Label ID="lbllqzy" runat="server" Visible="false" Text='<%# Eval("zydm") %>' /><asp:DropDownList ID="drplqzy" runat="server" /></ItemTemplate><EditItemTemplate><asp:Label ID="lbllqzy1" runat="server" Visible="false" Text='<%# Eval("zydm") %>' /><asp:DropDownList ID="drplqzy1" runat="server" /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="导师"><ItemTemplate><asp:Label ID="lblds" runat="server" Visible="false" Text='<%# Eval("dsbh") %>' /><asp:DropDownList ID="drpds" runat="server" /></ItemTemplate><EditItemTemplate><asp:Label ID="lblds1" runat="server" Visible="false" Text='<%# Eval("dsbh") %>' /><asp:DropDownList ID="drpds1" runat="server" /></EditItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="奖学金"><ItemTemplate><asp:Label ID="lbljxj" runat="server" Visible="false" Text='<%# Eval("jxjlb") %>' /><asp:DropDownList ID="drpjxj" runat="server" /></ItemTemplate><EditItemTemplate><asp:Label ID="lbljxj1" runat="server" Visible="false" Text='<%# Eval("jxjlb") %>' /><asp:DropDownList ID="drpjxj1" runat="server" /></EditItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="zydm" Visible="false" />
<asp:BoundColumn DataField="lqlbm" Visible="false" />
<asp:BoundColumn DataField="dsbh" Visible="false" />
<asp:BoundColumn DataField="jxjlb" Visible="false" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdSave" runat="server" CommandName="Delete" Text="确定" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="cmdEdit" runat="server" CommandName="Edit" Text="修改" /></ItemTemplate><EditItemTemplate><asp:LinkButton ID="cmdUpdate" runat="server" CommandName="Update" Text="确定" /> <asp:LinkButton ID="cmdCancel" runat="server" CommandName="Cancel" Text="取消" /></EditItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
院系 <asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="drpzy" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="Ibselect" runat="server" AlternateText="查询" />
<asp:Label ID="lbksbh" runat="server" />
考生编号 <asp:TextBox ID="Tbksbh" runat="server" />
考试方式 <asp:DropDownList ID="drpksfs" runat="server" AutoPostBack="true" />
查询方式 <asp:DropDownList ID="drpcxfs" runat="server" AutoPostBack="true"><asp:ListItem Value="wlq">未录取</asp:ListItem><asp:ListItem Value="nlq">拟录取</asp:ListItem></asp:DropDownList>
<asp:LinkButton ID="btntj" runat="server" Text="提交" />
奖学金 <asp:DropDownList ID="drpjxj1" runat="server" />
<asp:LinkButton ID="cmdPint" runat="server" Text="打印" />
<asp:Label ID="lbllqrs" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
</form>
</body>
</html>
