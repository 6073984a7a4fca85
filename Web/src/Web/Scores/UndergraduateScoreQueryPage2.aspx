<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Scores.UndergraduateScoreQueryPage2" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowSorting="true">
<Columns>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortksbh" runat="server" CommandName="Sort" CommandArgument="ksbh" Text="考生编号" /></HeaderTemplate><ItemTemplate><%# Eval("ksbh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortxm" runat="server" CommandName="Sort" CommandArgument="xm" Text="姓名" /></HeaderTemplate><ItemTemplate><%# Eval("xm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortksfs" runat="server" CommandName="Sort" CommandArgument="ksfs" Text="考试方式" /></HeaderTemplate><ItemTemplate><%# Eval("ksfs") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortyxmc" runat="server" CommandName="Sort" CommandArgument="yxmc" Text="院系" /></HeaderTemplate><ItemTemplate><%# Eval("yxmc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortbkbdxm" runat="server" CommandName="Sort" CommandArgument="bkbdxm" Text="报考导师" /></HeaderTemplate><ItemTemplate><%# Eval("bkbdxm") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortzymc" runat="server" CommandName="Sort" CommandArgument="zymc" Text="专业" /></HeaderTemplate><ItemTemplate><%# Eval("zymc") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortwgy" runat="server" CommandName="Sort" CommandArgument="wgy" Text="外国语" /></HeaderTemplate><ItemTemplate><%# Eval("wgy") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortywk1" runat="server" CommandName="Sort" CommandArgument="ywk1" Text="业务课一" /></HeaderTemplate><ItemTemplate><%# Eval("ywk1") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortywk2" runat="server" CommandName="Sort" CommandArgument="ywk2" Text="业务课二" /></HeaderTemplate><ItemTemplate><%# Eval("ywk2") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortywk3" runat="server" CommandName="Sort" CommandArgument="ywk3" Text="业务课三" /></HeaderTemplate><ItemTemplate><%# Eval("ywk3") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortzf" runat="server" CommandName="Sort" CommandArgument="zf" Text="总分" /></HeaderTemplate><ItemTemplate><%# Eval("zf") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortlxdh" runat="server" CommandName="Sort" CommandArgument="lxdh" Text="联系电话" /></HeaderTemplate><ItemTemplate><%# Eval("lxdh") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sorttxdz" runat="server" CommandName="Sort" CommandArgument="txdz" Text="通讯地址" /></HeaderTemplate><ItemTemplate><%# Eval("txdz") %></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="ksbh" HeaderText="考生编号" Visible="false" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" Visible="false" />
<asp:BoundColumn DataField="ksfs" HeaderText="考试方式" Visible="false" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" Visible="false" />
<asp:BoundColumn DataField="bkbdxm" HeaderText="报考导师" Visible="false" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" Visible="false" />
<asp:BoundColumn DataField="wgy" HeaderText="外国语" Visible="false" />
<asp:BoundColumn DataField="ywk1" HeaderText="业务课一" Visible="false" />
<asp:BoundColumn DataField="ywk2" HeaderText="业务课二" Visible="false" />
<asp:BoundColumn DataField="ywk3" HeaderText="业务课三" Visible="false" />
<asp:BoundColumn DataField="zf" HeaderText="总分" Visible="false" />
<asp:BoundColumn DataField="lxdh" HeaderText="联系电话" Visible="false" />
<asp:BoundColumn DataField="txdz" HeaderText="通讯地址" Visible="false" />
</Columns>
</asp:DataGrid>
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
考生编号或姓名 <asp:TextBox ID="CandidateNoBox" runat="server" />
专业 <asp:DropDownList ID="MajorDropDown" runat="server" />
院系 <asp:DropDownList ID="CollegeDropDown" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="Linkbutton4" runat="server" Text="导出" />
</form>
</body>
</html>
