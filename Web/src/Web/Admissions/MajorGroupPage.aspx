<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.MajorGroupPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
年度 <asp:DropDownList ID="YearList" runat="server" AutoPostBack="true" />
院系 <asp:DropDownList ID="DepartmentList" runat="server" AutoPostBack="true" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false" AllowSorting="true"><Columns><asp:BoundColumn DataField="zydm" HeaderText="专业代码" /><asp:TemplateColumn><HeaderTemplate><asp:LinkButton ID="Sortzymc" runat="server" CommandName="Sort" CommandArgument="zymc" Text="专业名称" /></HeaderTemplate><ItemTemplate><%# Eval("zymc") %></ItemTemplate></asp:TemplateColumn><asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton3" runat="server" CommandName="Delete" Text="增加到当前组" /></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<asp:DataGrid ID="dgData1" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="zbdm" /><asp:BoundColumn DataField="zbmc" /><asp:TemplateColumn><ItemTemplate>组别 <asp:DropDownList ID="drpgz" runat="server" /><asp:Label ID="lblgzdm" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "gzdm") %>' /></ItemTemplate></asp:TemplateColumn><asp:TemplateColumn><ItemTemplate>人数 <asp:TextBox ID="txtrs" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "nzrs") %>' /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="zydm" /><asp:BoundColumn DataField="zymc" /><asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton2" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<asp:Label ID="RecordCountLabel" runat="server" />
<asp:LinkButton ID="cmdsave" runat="server" Text="保存" />
<asp:LinkButton ID="Linkbutton1" runat="server" Text="新增组别" />
<asp:Label ID="CurrentGroupCodeLabel" runat="server" />
<asp:Label ID="CurrentGroupNameLabel" runat="server" />
<asp:Label ID="GroupRecordCountLabel" runat="server" />
</form>
</body>
</html>
