<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.GroupQuotaPage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
年度 <asp:DropDownList ID="drpnd" runat="server" />
<asp:Label ID="lblNum" runat="server" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="zbdm" HeaderText="组别代码" />
<asp:BoundColumn DataField="zbmc" HeaderText="组别名称" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="LinkButton1" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
院系 <asp:DropDownList ID="drpyx" runat="server" />
<asp:LinkButton ID="Linkbutton2" runat="server" Text="生成组别" />
组别数目 <asp:TextBox ID="GroupCountBox" runat="server" />
</form>
</body>
</html>
